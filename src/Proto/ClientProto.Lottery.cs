using System;

namespace ClientProto
{
    /// <summary>The lottery's part of the room-enter answer; its status comes in roomInfo.fixRoomPrivate.</summary>
    public partial class SC_CMD_ROOM_ENTER_body
    {
        public bool isReconnect;
    }
}
