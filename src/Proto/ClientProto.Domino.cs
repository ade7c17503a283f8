using System;

namespace ClientProto
{
    /// <summary>Domino's part of the room-enter answer: its table.</summary>
    public partial class SC_CMD_ROOM_ENTER_body
    {
        public DominoProto.roomInfoRspBody dominoRoom;
    }
}
