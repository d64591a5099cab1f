/*
 * TakeDamage returns health minus damage without clamping, so health 10 and damage 15 give -5.
 */
using UnityEngine;

public class DralaRioGamePlay : MonoBehaviour {

    public DralaRioGamePlay() {

    }

    public int TakeDamage(int health, int damage) {

        int newHealth = 0;

        newHealth = health - damage;

        return newHealth;
    }
}
