using UnityEngine;

/// <summary>
/// Settings of the laser of Boss 3's turret 3 (child 3 of BossGO): the same settings as the body's laser.
/// </summary>
[System.Serializable]
public class Boss3LaserSkillVoi3 : Boss3LaserSkill
{
}
public class Boss3LaserVoi3Controller : MonoBehaviour
{
    public Boss3LaserSkillVoi3 current;

}
