using UnityEngine;

/// <summary>
/// Settings of the laser of Boss 3's turret 2 (child 2 of BossGO): the same settings as the body's laser.
/// </summary>
[System.Serializable]
public class Boss3LaserSkillVoi2 : Boss3LaserSkill
{
}
public class Boss3LaserVoi2Controller : MonoBehaviour
{
    public Boss3LaserSkillVoi2 current;

}
