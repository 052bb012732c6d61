/*
 * Declares the delegate type for handlers of worker progress events.
 */
using Torvofen.EtubeData;

namespace Torvofen.EtubeCommons
{
    public delegate void WorkerProgressEventHandler(object sender, WorkerProgressEventArgs e);
}
