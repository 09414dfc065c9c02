/*
 * Tracks HP for a player-side object and keeps it in step with linked robot or car forms. Each hit
 * plays a random sound, lowers HP and updates a slider, and reaching 0 ends the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageManager : MonoBehaviour
{
	public AudioClip[]	HitSound;
	public int			HP				= 400;
    public GameObject Effect;
    public int damage = 50;

    public GameObject healthValue;
    public DamageManager robot;
    public DamageManager car;

	void Start()
	{
	}
    /// <summary>
    /// Copies HP from the linked form on enable and disable. If both robot and car are set, car's
    /// value wins because it is read last.
    /// </summary>
    private void OnEnable()
    {
        if (robot != null)
        {
            HP = robot.HP;
        }

        if (car != null)
        {
            HP = car.HP;
        }
    }
    private void OnDisable()
    {
        if (robot != null)
        {
            HP = robot.HP;
        }

        if (car != null)
        {
            HP = car.HP;
        }
    }
    public void ApplyDamage( int damage )
	{
		// A form at 0 HP is dead: a later hit in the same frame does nothing.
		if( HP <= 0 )
			return;

		if( HitSound.Length > 0 )
			AudioSource.PlayClipAtPoint (HitSound[Random.Range(0,HitSound.Length)], transform.position);
        Debug.Log("health before" + HP);
        // Subtracts the damage field: with the defaults 400 and 50, the eighth hit brings HP to 0.
        HP -= this.damage;
        Debug.Log("health after" + HP);
        if (HP <= 0)
        {
            healthValue.SetActive(false);
            Dead();
            GameManager.Instance.GameLoose();
        }
        healthValue.GetComponent<Slider>().value = HP;
	}

	private void Dead()
	{
        if (Effect)
        {
            Instantiate(Effect, this.transform.position, this.transform.rotation);
        }
            Destroy( this.gameObject );
		gameObject.SendMessage("OnDead",SendMessageOptions.DontRequireReceiver);
	}

}
