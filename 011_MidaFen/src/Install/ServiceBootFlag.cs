namespace GeneralLib.Install
{
    #region Service Management Enums
    public enum ServiceBootFlag
    {
        Start = 0x00000000,
        SystemStart = 0x00000001,
        AutoStart = 0x00000002,
        DemandStart = 0x00000003,
        Disabled = 0x00000004
    }
    public enum ServiceState
    {
        Unknown = -1, // The state cannot be (has not been) retrieved.
        NotFound = 0, // The service is not known on the host server.
        Stop = 1, // The service is NET stopped.
        Run = 2, // The service is NET started.
        Stopping = 3,
        Starting = 4,
        Paused = 5,
        Stopped = Stop,
        Running = Run,
        StopPending = Stopping,
        StartPending = Starting,
        RUNNING = Run,
        STOPED = Stop,
        START_PENDING = Starting,
        PENDING_START = Starting,
        Installierbereit = Run,
        InstallationAbgebrochen = Starting,
        InstalliertUndLaeuft = Stop,
        Start = Run,
        Exists = Starting,
    }
    public enum ServiceError
    {
        Ignore = 0x00000000,
        Normal = 0x00000001,
        Severe = 0x00000002,
        Critical = 0x00000003
    }
    #endregion
}
