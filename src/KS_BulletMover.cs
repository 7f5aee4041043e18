/*
 * Moves a projectile along its forward axis at a speed that ramps up to a cap, and on impact
 * damages whatever receiver the hit object carries, then destroys itself. Start sets the lifetime,
 * FixedUpdate drives the Rigidbody velocity, and OnCollisionEnter chooses between target handling
 * and a plain impact.
 */
using UnityEngine;




public class KS_BulletMover : MonoBehaviour 
{
	public int Lifetime;
	public float Speed = 80;
	public float SpeedMax=80;
	public float SpeedMult=1;
    public float damage;
    public GameObject hitEffect;
    public string[] targetTag;

	private void Start() 
	{
		// Lifetime is an int, so the bullet lives a whole number of seconds.
		Destroy(gameObject, Lifetime);
	}



	private void FixedUpdate()
	{

		if (!	GetComponent<Rigidbody> ())
		{
			return;
		}

		if (Speed < SpeedMax)
		{
			// Speed rises by SpeedMult per second of physics time, e.g. SpeedMult 20 at a 0.02
			// step adds 0.4 per step, and can pass SpeedMax by one step's increment.
			Speed=Speed+SpeedMult*Time.fixedDeltaTime;
		}

		// Velocity is overwritten every physics step, so outside forces never bend the path.
		GetComponent<Rigidbody>().velocity = transform.forward * Speed;
	}

    private void OnCollisionEnter(Collision col)
    {
        foreach (string target in targetTag)
        {
            if (col.gameObject.tag.Equals(target))
            {
                GameObject instance = Instantiate(hitEffect, col.gameObject.transform.position, Quaternion.identity);
                Destroy(instance, 3);
                // Receivers are checked in this order and only the first found is damaged; a
                // target with none of them only gets the effect.
                if (col.gameObject.GetComponent<FPSPlayer>())
                {
                    col.gameObject.GetComponent<FPSPlayer>().ApplyDamage(damage,null,false);
                }
                else if (col.gameObject.GetComponent<HeliAIController>())
                {
                    
                    // Parenting keeps the effect on the moving helicopter.
                    instance.transform.parent = col.gameObject.transform;
                    col.gameObject.GetComponent<HeliAIController>().ApplyDamage(damage);
                }

                else if (col.gameObject.GetComponent<KS_DamageManager>())
                {
                    col.gameObject.GetComponent<KS_DamageManager>().ApplyDamage(damage,Vector3.zero,Vector3.zero,transform,true,false);

                }

                else if (col.gameObject.GetComponent<TankController>())
                {
                    col.gameObject.GetComponent<TankController>().Damage(damage);
                }
                Destroy(gameObject);
                return;
            }
            else if(!col.gameObject.tag.Equals(gameObject.tag) && System.Array.IndexOf(targetTag, col.gameObject.tag) < 0)
            {
                // Anything that is neither a target nor a bullet gets one effect, and the bullet goes.
                print("else here");
                GameObject instance = Instantiate(hitEffect, gameObject.transform.position, Quaternion.identity);
                   instance.transform.parent = col.gameObject.transform;
                Destroy(instance, 3);
                 print("col.GameObject.Name :" + col.gameObject.name + "TAG :" + col.gameObject.tag);
                  Destroy(gameObject);
                  return;
            }
        }

    }
}
