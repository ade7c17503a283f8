namespace ClientProto
{
    /// <summary>What a game-6 room gives on entering: the player's role, the exchange's ratio and unit, the chips in the machine.</summary>
    public partial class SC_CMD_ROOM_ENTER_body
    {
        public int role;
        public int ratio;
        public int unit;
        public long credit;
    }
}
