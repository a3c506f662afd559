/*
 * Five independent bool flags, sign28, sign7, task, mail and forge, with no logic.
 */
namespace VALBEZA
{
    public class NotifyList
    {
        public bool sign28;//NotifyList.sign28   
        public bool sign7;//NotifyList.sign7   
        public bool task;//NotifyList.task   
        public bool mail;//NotifyList.mail   
        public bool forge;//NotifyList.forge   
    }
}
