public class FixedInfo
{
    /// <summary>
    /// CS_Sign.type of a sign-in; 0 only asks for the sign info, and the reply of a sign-in has type 1.
    /// </summary>
    public enum eChooseSignReward { DOUBLE = 1 }
}
