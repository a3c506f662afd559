/*
 * Plain record keyed by an int id, with no behavior: five colour-named double factors, an int hp
 * next to string hpHigher and hpLower, and a few other scalars.
 */
namespace VALBEZA
{
    //AI转换值，AI因素数据
    public class AIFactorInfo
    {
        public int id;
        public double redMagicFactor;
        public double yellowMagicFactor;
        public double blueMagicFactor;
        public double greenMagicFactor;
        public double purpleMagicFactor;
        public int hp;
        public string hpHigher;
        public string hpLower;
        public double eliPoints;
        public int hpParams;
        public int miss;
    }
}
