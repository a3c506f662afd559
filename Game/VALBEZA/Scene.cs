/*
 * Plain record of a sceneId and a name.
 */
namespace VALBEZA
{
    public class Scene
    {
        public int sceneId;//Scene.sceneId   
        public string name;//Scene.name   
    }
}
