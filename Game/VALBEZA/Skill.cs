/*
 * Pairs a skillId with a skillLevel, both ints.
 */
namespace VALBEZA
{
    public class Skill
    {
        public int skillId;//Skill.skillId   
        public int skillLevel;//Skill.skillLevel   
    }
}
