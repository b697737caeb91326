/*
 * Contract for objects that hold string-keyed attachments, with per-role hooks to filter and rank
 * them.
 */
using System.Collections.Generic;

namespace SalesApp
{
    public interface IHasAttachments
    {
        string Id { get; set; }
        Dictionary<string, Attachment> JsonAttachments { get; }
        bool FilterAttachment(string role, Attachment attachment);
        int PriorityFor(string role, Attachment attachment);
    }
}
