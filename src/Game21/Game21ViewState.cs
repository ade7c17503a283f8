namespace Game21
{
    /// <summary>What the table shows: the start, the common game with its levels, or the free (small) game.</summary>
    internal enum Game21ViewState
    {
        enGameState_Init,
        enGameState_In_CommonGame,
        enGameState_In_SmallGame,
    }
}
