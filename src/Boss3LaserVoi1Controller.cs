using UnityEngine;

/// <summary>
/// Settings of the laser of Boss 3's turret 1 (child 1 of BossGO): the same settings as the body's laser.
/// </summary>
[System.Serializable]
public class Boss3LaserSkillVoi1 : Boss3LaserSkill
{
}
public class Boss3LaserVoi1Controller : MonoBehaviour
{
    public Boss3LaserSkillVoi1 current;

}
