namespace EmailEngines
{
    /// <summary>
    /// What the Notes engine does with the memo (NotesSettings.SendingOption).
    /// </summary>
    internal static class SESIONS_SAVE_SETTINGS
    {
        /// <summary>Send it (a copy is kept, SaveMessageOnSend).</summary>
        internal const int DONT_SAVE = 0;
        /// <summary>Send it and keep a copy in the mail database (SaveMessageOnSend).</summary>
        internal const int SAVE_MAIL = 1;
        /// <summary>Save it as a draft.</summary>
        internal const int SAVE_TO_DRAFTS = 2;
    }
}
