/*
 * Plain data holder for a player's name, health, energy, damage and points; the parameterless
 * constructor gives Player 1 with 10 of 10 health and energy, damage 1 and zero points.
 */
using UnityEngine;

public class PlayerValues  
{        
    public string name;
    public int health, maxHealth;
    public int energy, maxEnergy;
    public int damage;
    public int points; 
    
    public PlayerValues() 
    {
        name = "Player 1";
        health = 10; maxHealth = 10;
        energy = 10; maxEnergy = 10;
        damage = 1;
        points = 0;
    }
    
    public PlayerValues(string name, int health, int maxHealth, int energy, int maxEnergy, int damage, int points) 
    {
        this.name = name;
        this.health = health; this.maxHealth = maxHealth;
        this.energy = energy; this.maxEnergy = maxEnergy;
        this.damage = damage;
        this.points = points;
    }
}
