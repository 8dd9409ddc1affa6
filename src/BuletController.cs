/*
 * Steers a homing projectile at the player's head. FixedUpdate turns it toward the target with a
 * turn rate that keeps growing and moves it along its up axis. Its first trigger hit on a "Head"
 * collider shows the explosion, damages the player, stops the body and destroys it one second
 * later.
 */
using CnControls;
using UnityEngine;

public class BuletController : MonoBehaviour
{
    public Transform target;

    public float DameAttack;

    public float MissileSpeed;

    public GameObject Explo;

    public GameObject GO;

    private float lastTurn;
    bool isExploded;
    float turn = 2.5f;
    private Rigidbody2D rocketRigidbody;

    bool isTrigger;
    void Awake()
    {
        rocketRigidbody = GetComponent<Rigidbody2D>();
        target = PlayerController.instance.HeadTranform.transform;

        SoundController.instance.PlayRandomSfx(SoundController.instance.AttackBulet);
    }

    void FixedUpdate()
    {
        if (!isExploded)
        {
            var rota = Quaternion.LookRotation(transform.position - target.position, Vector3.forward);
            
            rota.x = 0;
            rota.y = 0;

            transform.rotation = Quaternion.Slerp(transform.rotation, rota, Time.deltaTime * turn);
            rocketRigidbody.velocity = transform.up * MissileSpeed * 2;

            if (turn < 40)
            {
                // Here deltaTime is the fixed step. At 0.02 s, lastTurn gains 0.02 per step, so
                // turn passes 40 after about 61 steps and the Slerp factor rises from 0.05 to
                // about 0.8.
                lastTurn += Time.deltaTime * Time.deltaTime * 50;
                turn += lastTurn;
            }
        }
        else
        {
            rocketRigidbody.velocity = transform.up * 0;
        }
    }

    void Explode()
    {
        Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!isTrigger)
        {
            if (other.CompareTag("Head"))
            {
                Explo.SetActive(true);
                GO.SetActive(false);
                Invoke("Explode", 1f);
                isExploded = true;
                PlayerController.instance.TakeDamageforPlayer(DameAttack);
                SoundController.instance.PlayRandomSfx(SoundController.instance.BuletExp);
                isTrigger = true;
            }
        }
    }
}
