/*
 * Plain record of a stage id and name, two bool flags, and sbyte remainTimes and star.
 */
namespace VALBEZA
{
    public class Stage
    {
        public int stageId;//Stage.stageId   
        public string name;//Stage.name   
        public bool finished;//Stage.finished   
        public bool open;//Stage.open   
        public sbyte remainTimes;//Stage.remainTimes   
        public sbyte star;//Stage.star   
    }
}
