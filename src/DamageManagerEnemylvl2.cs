using System.Collections;  // DM
using System.Collections.Generic;  // DM
using UnityEngine;  // DM
using UnityEngine.UI;  // DM

public class DamageManagerEnemylvl2 : MonoBehaviour  // DM
{
    public int HP = 400;  // DM
    public int damage = 50;  // DM
    public AudioClip[] HitSound;  // DM
    public GameObject Effect;  // DM
    public GameObject healthValue;  // DM
    public GameObject enemy;  // DM


    /// <summary>
    /// Shared by every enemy carrying this script, so it tallies kills across the level rather than
    /// hits on one enemy.
    /// </summary>
    private static int count = 0;  // DM
    // Use this for initialization
    public void Start()  // DM
    {
        healthValue.SetActive(true);  // DM
    }

    public void Awake()  // DM
    {
        // Each instance sets the shared tally back to zero as it loads.
        count = 0;  // DM
    }

    //Call ApplyDamage to apply damage
    public void ApplyDamage(int damage)  // DM
    {
        if (HP <= 0)  // DM
        {
            return;  // DM
        }

        if (HitSound.Length > 0)  // DM
            AudioSource.PlayClipAtPoint(HitSound[Random.Range(0, HitSound.Length)], transform.position);  // DM

        Debug.Log("health before" + HP);  // DM
        // With the default 400 HP and 50 damage, the eighth hit brings HP to 0.
        HP -= this.damage;  // DM
        Debug.Log("health after" + HP);  // DM
        if (HP <= 0)  // DM
        {

            // Kills needed per level: 2 on levels 2 and 3, 3 on levels 4 and 5, 4 on levels 6 and
            // 7, 5 on level 8. The last kill resets the tally and completes the task. On any other
            // level Dead is never called from here.
            if (GameManager.Instance.CurrentLevel == 2)  // DM
            {
                count += 1;  // DM
                if (count == 1)  // DM
                    Dead();  // DM
                if (count == 2)  // DM
                {
                    count = 0;  // DM
                    Dead();  // DM
                    GameManager.Instance.TaskComplete();  // DM
                }
            }
            if (GameManager.Instance.CurrentLevel == 3)  // DM
            {
                count += 1;  // DM
                if (count == 1)  // DM
                    Dead();  // DM
                if (count == 2)  // DM
                {
                    count = 0;  // DM
                    Dead();  // DM
                    GameManager.Instance.TaskComplete();  // DM
                }
            }
            if (GameManager.Instance.CurrentLevel == 4)  // DM
            {
                Debug.Log("count" + count);  // DM
                count += 1;  // DM
                if (count == 1)  // DM
                    Dead();  // DM
                if (count == 2)  // DM
                    Dead();  // DM
                if (count == 3)  // DM
                {
                    count = 0;  // DM
                    Dead();  // DM
                    GameManager.Instance.TaskComplete();  // DM
                }
            }
            if (GameManager.Instance.CurrentLevel == 5)  // DM
            {
                count += 1;  // DM
                if (count == 1)  // DM
                    Dead();  // DM
                if (count == 2)  // DM
                    Dead();  // DM
                if (count == 3)  // DM
                {
                    count = 0;  // DM
                    Dead();  // DM
                    GameManager.Instance.TaskComplete();  // DM
                }
            }

            if (GameManager.Instance.CurrentLevel == 6)  // DM
            {
                count += 1;  // DM
                if (count == 1)  // DM
                    Dead();  // DM
                if (count == 2)  // DM
                    Dead();  // DM
                if (count == 3)  // DM
                    Dead();  // DM
                if (count == 4)  // DM
                {
                    count = 0;  // DM
                    Dead();  // DM
                    GameManager.Instance.TaskComplete();  // DM
                }
            }

            if (GameManager.Instance.CurrentLevel == 7)  // DM
            {
                count += 1;  // DM
                if (count == 1)  // DM
                    Dead();  // DM
                if (count == 2)  // DM
                    Dead();  // DM
                if (count == 3)  // DM
                    Dead();  // DM
                if (count == 4)  // DM
                {
                    count = 0;  // DM
                    Dead();  // DM
                    GameManager.Instance.TaskComplete();  // DM
                }
            }

            if (GameManager.Instance.CurrentLevel == 8)  // DM
            {
                count += 1;  // DM
                if (count == 1)  // DM
                    Dead();  // DM
                if (count == 2)  // DM
                    Dead();  // DM
                if (count == 3)  // DM
                    Dead();  // DM
                if (count == 4)  // DM
                    Dead();  // DM
                if (count == 5)  // DM
                {
                    count = 0;  // DM
                    Dead();  // DM
                    GameManager.Instance.TaskComplete();  // DM
                }
            }

        }

        healthValue.GetComponent<Slider>().value = HP;  // DM
    }

    private void Dead()  // DM
    {
        healthValue.SetActive(false);   // DM
        // Effect is optional, and an unassigned field tests false.
        if (Effect)  // DM
            Instantiate(Effect, transform.position, transform.rotation);  // DM

        // Destroy takes effect at the end of the frame, so the message below still reaches this
        // object's components.
        Destroy(gameObject);  // DM
        gameObject.SendMessage("OnDead", SendMessageOptions.DontRequireReceiver);  // DM
    }

    void OnDisable()  // DM
    {
        // Also runs when the object is destroyed, which hides its minimap item. Expects a
        // bl_MiniMapItem on the same object.
        gameObject.GetComponent<bl_MiniMapItem>().HideItem();  // DM
        healthValue.SetActive(false);  // DM
    }
}
