namespace ClientProto
{
    public partial class SC_CMD_ROOM_ENTER_body
    {
        /// <summary>The table of a game-21 room.</summary>
        public Game21Proto.RoomInfo game21;
    }
}
