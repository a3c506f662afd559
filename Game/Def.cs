public class Def
{
    /// <summary>
    /// Lobby pages for SceneUi.MoveToPage: 1 shop, 2 skills and equipment, 3 PvP, 4 PvE, 5 friends.
    /// </summary>
    public class Pages
    {
        public const int EQUIP = 2;
    }
}
