namespace RALDATIA
{
    /// <summary>
    /// A program of the host's that a map script starts with program().
    /// </summary>
    public enum ProgramFunc : byte
    {
        ClearRegionDoors,
        ClearRegionMonsters,
        CompleteServerQuest,
        DeathMatchDisabled,
        DeathMatchEnabled,
        DeathMatchSaveGame,
        EnterTrainer,
        ExchangeCoin,
        MoveForward,
        MoveToPriorSpot,
        RetrieveServerQuest,
        StopFollowingIfHere,
        StopFollowingIfNotHere,
        TradingDisabled,
        TradingEnabled,
        UpdatePositionAndView
    }
}
