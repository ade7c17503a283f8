namespace ClientProto
{
    /// <summary>The roulette room: its layout (24, 36 or 50), its six chip values and the bets a cell takes.</summary>
    public partial class SC_CMD_ROOM_ENTER_body
    {
        public int tableType;
        public long[] chips;
        public long minBet;
        public long maxBet;
    }
}
