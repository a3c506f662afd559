/*
 * Pairs a skillId with a use count, both ints.
 */
namespace VALBEZA
{
    public class SkillUse
    {
        public int skillId;//SkillUse.skillId   
        public int count;//SkillUse.count   
    }
}
