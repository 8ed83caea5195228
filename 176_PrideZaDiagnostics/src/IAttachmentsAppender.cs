namespace PrideZa.Diagnostics
{
    using System.IO;

    /// <summary>
    /// Takes the files that go with an error that is logged (a model, a dump of the viewer, a packed
    /// project): <see cref="IdeaLoggerExtensions.LogError(IIdeaLogger, string, System.Exception, System.Action{IAttachmentsAppender})"/>
    /// hands it to its caller and keeps what is appended beside the log.
    /// </summary>
    public interface IAttachmentsAppender
    {
        /// <summary>
        /// Appends the content of <paramref name="stream"/> (a stream in memory whole, another from its position) as the file
        /// <paramref name="fileName"/>; <paramref name="contentType"/> says what it holds.
        /// </summary>
        void AppendAttachment(string fileName, string contentType, Stream stream);

        /// <summary>
        /// Appends <paramref name="content"/> as the file <paramref name="fileName"/>, under the
        /// name <paramref name="name"/>.
        /// </summary>
        void AddAttachment(string name, string fileName, byte[] content);
    }
}
