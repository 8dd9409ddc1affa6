/// <summary>
/// Damage entry points the laser finds on a hit collider with GetComponent; dameOSeconds is damage
/// per second from timeStart.
/// </summary>
public interface IMonter
{
    void TimeTakeDameToMonter(float timeStart, float dameOSeconds);
}

public interface IBoss
{
    void TimeTakeDameToBoss(float timeStart, float dameOSeconds);
}

public interface ICreep
{
    void TimeTakeDameToCreep(float timeStart, float dameOSeconds);
}

public interface IMonsterStun
{
    void StunAminMonster(float timeStart, float timeStun);
}
