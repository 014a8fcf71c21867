/*
 * A thrown spear that moves forward in local space until it hits something that is not the player.
 * On a hit it plays the impact sound and freezes its Rigidbody. If it struck an Animal, it also
 * damages it and becomes its child. Once that Animal is dead, physics turns back on a second later
 * so the spear drops.
 */
using UnityEngine;

public class IronSpear : MonoBehaviour
{
    Rigidbody rb;
    public float speed;
    public float damage;
    bool hit;
    float timeOver;
    Animal animal;
    void Start()
    {
        timeOver = 5f;
        hit = false;
        rb = GetComponent<Rigidbody>();
    }

    void Update()
    {
        if (!hit)
        {
            transform.Translate(Vector3.forward * speed * Time.deltaTime);
        }

        if(hit)
        {
            // The parent Animal is looked up only once and then reused.
            if(animal == null && transform.parent != null)
            {
                animal = transform.parent.GetComponent<Animal>();
            }

            if(animal != null &&  animal.dead)
            {
                // Because this runs every frame while the Animal is dead, several calls can queue
                // up, and each one just turns physics back on.
                Invoke("ANIMALISDEAD", 1);
            }
        }

        
    }
    private void OnCollisionEnter(Collision col)
    {
        if (!col.collider.CompareTag("Player"))
        {
            GetComponent<AudioSource>().PlayOneShot(AudioManager.Instance.spearImpact,1f);
            hit = true;
            Animal target = col.transform.GetComponent<Animal>();
            if (target != null)
            {

                target.TakeDamage(damage);
                // Parenting makes the spear follow the animal and lets Update find it later.
                transform.SetParent(target.gameObject.transform);
                if (target.dead)
                {
                    Invoke("ANIMALISDEAD", 1);
                }
                else
                {
                    rb.isKinematic = true;
                    rb.useGravity = false;
                }

            }
            else
            {
                rb.isKinematic = true;
                rb.useGravity = false;
            }
        }
    }
    void ANIMALISDEAD()
    {
        rb.isKinematic = false;
        rb.useGravity = true;
    }
}
