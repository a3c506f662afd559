/*
 * Plain record of a long id, a mapId and a mapName.
 */
namespace VALBEZA
{
    public class Instance
    {
        public long id;//Instance.id   
        public int mapId;//Instance.mapId   
        public string mapName;//Instance.mapName   
    }
}
