/*
 * Plain record of a chapter id and name.
 */
namespace VALBEZA
{
    public class Chapter
    {
        public int id;//Chapter.id   
        public string name;//Chapter.name   
    }
}
