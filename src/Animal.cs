/*
 * Tracks an animal's health: Start fills it to MaxHealth, and each TakeDamage subtracts from it,
 * marks the animal damaged, and marks it dead at zero or below.
 */
using UnityEngine;

public class Animal : MonoBehaviour
{
    public float MaxHealth;
    public float currentHealth;
    public bool dead;
    public bool damaged;

    void Start()
    {
        currentHealth = MaxHealth;
    }

    public void TakeDamage(float damage)
    {
        currentHealth -= damage;
        damaged = true;
        if (currentHealth <= 0)
        {
            dead = true;
        }
    }
}
