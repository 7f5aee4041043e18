/*
 * Forwards projectile hits on an enemy collider to the object holding its health, set in
 * damageGameObject. A collider tagged "Head" replaces the damage with headShotDamage, reports the
 * hit to the game controller and plays the headShot clip; others pass damage unchanged.
 * typeOfEnemy picks a direct SkyDiver call or a SendMessage that tolerates a missing receiver.
 */
using UnityEngine;


public class KS_DamageManager : MonoBehaviour
{

	public Type typeOfEnemy;

    /// <summary>
    /// Being const, this is one fixed value for every collider and cannot be set in the Inspector.
    /// </summary>
    [Tooltip("Amount to increase or decrease base damage of weapon hit on this collider (increase for head shots, decrease for limb hits).")]
    public const float headShotDamage=210;

    private bool headShotState = false;

    [Tooltip("Sound effect to use for a hit on this collider (doesn't have to be a head shot).")]
    public AudioClip headShot;

    private Transform myTransform;

    private Rigidbody thisRigidBody;

    [Header("GameObject OF Damage Script")]
    public GameObject damageGameObject;

    [Tooltip("Amount of physics force to apply with weapon hit on this collider.")]
    public float damageForce = 2.75f;


    public enum Type {
		Normal,
		SkyDiver
	}
    /// <summary>
    /// Only damage and this collider's tag affect the outcome; the remaining parameters go unused.
    /// </summary>
    public void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker, bool isPlayer, bool isExplosion)
    {
        if (damageGameObject != null)
		{


			if (typeOfEnemy.Equals(Type.SkyDiver))
            {
                if (this.gameObject.tag.Equals("Head"))
                {
                    damageGameObject.GetComponent<SkyDiver>().damageHit(headShotDamage);
                    KS_GameController.Instance.ref_GamePlayController.getHitPoint(this.gameObject.tag);
                    PlayAudioAtPos.PlayClipAt(headShot, myTransform.position, .6f);
                }
                else
                {
                    damageGameObject.GetComponent<SkyDiver>().damageHit(damage);

                }
            }
			
			else {
				if (this.gameObject.tag.Equals ("Head")) {
					damageGameObject.SendMessage ("damageHit", headShotDamage, SendMessageOptions.DontRequireReceiver);
					KS_GameController.Instance.ref_GamePlayController.getHitPoint (this.gameObject.tag);
					PlayAudioAtPos.PlayClipAt (headShot, myTransform.position, .6f);
				} else {
					damageGameObject.SendMessage ("damageHit", damage, SendMessageOptions.DontRequireReceiver);

				}
			}
		}
        else
        {
			print ("Damage gamobject reference missing");
        }
    }


    void Start()
    {

    }

    /// <summary>
    /// myTransform is cached here because head-shot audio plays at its position.
    /// </summary>
    void OnEnable()
	{
		myTransform = transform;
		headShotState = false;
		thisRigidBody = myTransform.GetComponent<Rigidbody>();
	}
}
