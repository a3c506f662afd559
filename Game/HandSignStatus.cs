/// <summary>
/// Newcomer sign-in signtype: 2 is already claimed (1 can be claimed, 0 not yet).
/// </summary>
public enum HandSignStatus { ALREADY = 2 }
