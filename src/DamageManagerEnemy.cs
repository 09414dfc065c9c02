/*
 * Enemy damage handler: each hit plays a random sound, lowers HP by the damage field and updates a
 * slider. On level 1 a lethal hit destroys the enemy and completes the task.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageManagerEnemy : MonoBehaviour
{
	public AudioClip[]	HitSound;
	public int			HP				= 400;
	public GameObject Effect;
    public int damage = 50;

    public GameObject healthValue;
    private int count;

    public GameObject enemy;
    public void Start()
	{
    
    }

	public void ApplyDamage( int damage )
	{
		if( HP <= 0 )
			return;

		if( HitSound.Length > 0 )
			AudioSource.PlayClipAtPoint (HitSound[Random.Range(0,HitSound.Length)], transform.position);
        Debug.Log("health before" + HP);
        HP -= this.damage;
        Debug.Log("health after" + HP);
        // Death and task completion happen only on level 1. On other levels HP falls to 0, which
        // blocks further hits.
        if (HP <= 0 && GameManager.Instance.CurrentLevel == 1 && count==0)
        {
            Dead();
            GameManager.Instance.TaskComplete();
         }
        // Runs on every accepted hit, so on other levels the slider ends showing 0.
        healthValue.GetComponent<Slider>().value = HP;
	}

	private void Dead()
	{
        if (Effect)
        {
            Instantiate(Effect, this.transform.position, this.transform.rotation);
        }
            // Destroy takes effect at frame end, so OnDead still reaches this object.
            Destroy( this.gameObject );
		gameObject.SendMessage("OnDead",SendMessageOptions.DontRequireReceiver);
	}

}
