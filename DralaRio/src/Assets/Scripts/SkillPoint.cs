/*
 * Holds a level and spent points with four rising tier costs; the nested SkillTree, itself a
 * SkillPoint, keeps a separate SkillPoint each for health, energy and damage.
 */
using UnityEngine;

public class SkillPoint 
{
    public int level, spendPoints;
    public int[] tierCost = new int[4] { 1000, 2500, 10000, 25000 };
    
    public SkillPoint() 
    {
        level = 0;
        spendPoints = 0;
    }
    
    /// <summary>
    /// currentTier is stored as level.
    /// </summary>
    public SkillPoint(int currentTier, int spendPoints) 
    {
        this.level = currentTier;
        this.spendPoints = spendPoints;
    }
    
    public class SkillTree : SkillPoint 
    {
        public SkillPoint health = new SkillPoint( );
        public SkillPoint energy = new SkillPoint( );
        public SkillPoint damage = new SkillPoint( );
    }
}
