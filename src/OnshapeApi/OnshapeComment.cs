using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using System.Security.Cryptography;
using Microsoft.VisualBasic.FileIO;
using System.Web;
using System.Net.Http.Json;
using System.Linq.Expressions;
using System.Collections.Generic;
using OnshapeApi.Enums;

namespace OnshapeApi
{
    /// <summary>
    /// Represents a comment that can be associated with various elements in Onshape, such as documents or parts.
    /// </summary>
    public class OnshapeComment
    {
        /// <summary>
        /// Identifiers for any assembly features the comment is anchored to, if applicable.
        /// </summary>
        public string[] assemblyFeatures { get; set; }

        /// <summary>
        /// The timestamp when the comment was assigned, if it has been assigned.
        /// </summary>
        public string assignedAt { get; set; }

        /// <summary>
        /// Information about the user to whom the comment is assigned, if any.
        /// </summary>
        public object assignee { get; set; }

        /// <summary>
        /// Information about any attachments linked to the comment.
        /// </summary>
        public object attachment { get; set; }

        /// <summary>
        /// Indicates whether the comment can be deleted by the user.
        /// </summary>
        public bool canDelete { get; set; }

        /// <summary>
        /// Indicates whether the comment can be resolved or reopened by the user.
        /// </summary>
        public bool canResolveOrReopen { get; set; }

        /// <summary>
        /// The creation timestamp of the comment.
        /// </summary>
        public string createdAt { get; set; }

        /// <summary>
        /// The document ID to which the comment is anchored.
        /// </summary>
        public string documentId { get; set; }

        /// <summary>
        /// Identifier for the specific feature within a part studio the comment is anchored to, if any.
        /// </summary>
        public string elementFeature { get; set; }

        /// <summary>
        /// The element ID (such as part ID) within a document the comment is anchored to.
        /// </summary>
        public string elementId { get; set; }

        /// <summary>
        /// List of specific occurrences within an assembly that the comment is anchored to.
        /// </summary>
        public string[] elementOccurrences { get; set; }

        /// <summary>
        /// A query string detailing any specific element queries the comment is anchored to.
        /// </summary>
        public string elementQuery { get; set; }

        /// <summary>
        /// The text of the comment.
        /// </summary>
        public string message { get; set; }

        /// <summary>
        /// The parent comment's ID, applicable if this comment is a reply.
        /// </summary>
        public string parentId { get; set; }

        /// <summary>
        /// The release package ID to which the comment is anchored, if applicable.
        /// </summary>
        public string releasePackageId { get; set; }

        /// <summary>
        /// The timestamp when the comment was reopened, if applicable.
        /// </summary>
        public string reopenedAt { get; set; }

        /// <summary>
        /// The user who reopened the comment.
        /// </summary>
        public object reopenedBy { get; set; }

        /// <summary>
        /// The number of replies to this comment, if it is part of a threaded discussion.
        /// </summary>
        public int replyCount { get; set; }

        /// <summary>
        /// The timestamp when the comment was resolved, if applicable.
        /// </summary>
        public string resolvedAt { get; set; }

        /// <summary>
        /// The user who resolved the comment.
        /// </summary>
        public object resolvedBy { get; set; }

        /// <summary>
        /// The state of the comment, indicating its resolution status.
        /// </summary>
        public int state { get; set; }

        /// <summary>
        /// Information about any thumbnails associated with the comment.
        /// </summary>
        public object thumbnail { get; set; }

        /// <summary>
        /// Indicates whether the comment is top-level, not a reply to another comment.
        /// </summary>
        public bool topLevel { get; set; }

        /// <summary>
        /// Information about the user who created the comment.
        /// </summary>
        public object user { get; set; }

        /// <summary>
        /// The version ID to which the comment is anchored.
        /// </summary>
        public string versionId { get; set; }

        /// <summary>
        /// View data associated with the comment, used for UI rendering.
        /// </summary>
        public CommentViewData viewData { get; set; }

        /// <summary>
        /// The workspace ID to which the comment is anchored.
        /// </summary>
        public string workspaceId { get; set; }

    }

    /// <summary>
    /// Represents a paginated collection of comments in Onshape, including navigation links for pagination.
    /// </summary>
    public class OnshapeCommentResult
    {
        /// <summary>
        /// A link to the previous page of results. Null if there is no previous page.
        /// </summary>
        public object previous { get; set; }

        /// <summary>
        /// A link to the next page of results. Null if there is no next page.
        /// </summary>
        public object next { get; set; }

        /// <summary>
        /// The current page's href, linking to this specific set of results.
        /// </summary>
        public string href { get; set; }

        /// <summary>
        /// Collection of comment items found in the current result set.
        /// </summary>
        public OnshapeComment[] items { get; set; }
    }


}
