namespace PrideZa.Diagnostics
{
    /// <summary>
    /// How a logger is asked for; every logger writes to the one log of the diagnostics.
    /// </summary>
    public enum LoggerCreationOptions
    {
        None = 0,
        Default = 1,

        /// <summary>
        /// The logger's name gets a number of its own, so that the lines of two loggers asked for
        /// under one name (two HTTP clients, say) can be told apart.
        /// </summary>
        EnsureUniqueName = 2,

        /// <summary>
        /// A logger of its own under a name that other loggers share (091's manager dialog view
        /// model beside its dialog): the same as <see cref="EnsureUniqueName"/>.
        /// </summary>
        CreateDistinctLogger = EnsureUniqueName,

        /// <summary>
        /// Loggers asked for under one name are one logger: the first is handed out again.
        /// </summary>
        Shared = 3,

        /// <summary>
        /// Asking for the logger marks in the log that the work moved to the part it names: the
        /// global scope tag "context" becomes the logger's name.
        /// </summary>
        ChangeIdeaContext = 4,

        /// <summary>
        /// A logger that writes nothing.
        /// </summary>
        Disabled = 5,

        /// <summary>
        /// The same as <see cref="None"/> (059's Tekla link writes it in lower case).
        /// </summary>
        none = None,

        /// <summary>
        /// Each line reaches the log file at once: every logger's does, so the same as
        /// <see cref="Default"/>.
        /// </summary>
        AutoFlush = Default,

        /// <summary>
        /// No logger: one that writes nothing (068's concrete service settings), as <see cref="Disabled"/>.
        /// </summary>
        NoLogger = Disabled,

        /// <summary>
        /// Names that the programs' own lines give the default logger: every logger here writes its
        /// lines at once to the one log of the process, whatever the way it was asked for (global,
        /// per application domain, merged, asynchronous, in memory, custom), and a logger never
        /// throws when it is missing or warned: each is the same as <see cref="Default"/>.
        /// </summary>
        Global = Default,
        CurrentApplicationDomain = Default,
        MergeOnFirstEntry = Default,
        CreateAsync = Default,
        NormalLogger = Default,
        NLogMemoryLogger = Default,
        ForcedCustom = Default,
        NoDefaultExceptionIfMissing = Default,
        CaptureLoggingCallersWarningsAsExceptionDisabled = Default,

        /// <summary>
        /// Further names that 115's licence classes give the default logger (file only, lazily or
        /// per thread created, with its own layout or the settings applied, sensitive data kept out,
        /// ...): every logger writes its lines to the one log of the process, so each is the same
        /// as <see cref="Default"/>.
        /// </summary>
        ForceFileOnly = Default,
        FileOnly = Default,
        ToFileTemp = Default,
        SearchedDirectoryCreateFile = Default,
        CreateSelfLogger = Default,
        CreateNew = Default,
        Layout = Default,
        ApplySettings = Default,
        PerThread = Default,
        Standard = Default,
        SuppressSensitiveData = Default,
        Static = Default,
        AutoRegister = Default,
        Lazy = Default,
        Http = Default,

        /// <summary>
        /// One logger under one name, as <see cref="Shared"/> (115's requested features storage).
        /// </summary>
        Singleton = Shared,

        /// <summary>
        /// The logger asked for when its class is first used (020's calculation creator): every
        /// logger is, so the same as <see cref="Default"/>.
        /// </summary>
        InitLogger = Default,
    }
}
