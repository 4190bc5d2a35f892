using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using System.Security.Cryptography;
using Microsoft.VisualBasic.FileIO;
using System.Web;
using System.Net.Http.Json;
using System.Linq.Expressions;
using OnshapeApi.Enums;

namespace OnshapeApi
{
    /// <summary>
    /// Represents a new comment to be added in Onshape, including view data for the user interface.
    /// </summary>
    public class NewOnshapeComment
    {
        /// <summary>
        /// The identifier of the feature within an assembly where the comment is anchored.
        /// </summary>
        public string assemblyFeature { get; set; }

        /// <summary>
        /// The user to whom the comment is assigned. This could be a user ID or other identifier.
        /// </summary>
        public object assignee { get; set; }

        /// <summary>
        /// The Document ID where the comment is to be added.
        /// </summary>
        public string documentId { get; set; }

        /// <summary>
        /// The feature identifier within a part studio where the comment is anchored.
        /// </summary>
        public string elementFeature { get; set; }

        /// <summary>
        /// The element identifier (such as part ID) within a document where the comment is anchored.
        /// </summary>
        public string elementId { get; set; }

        /// <summary>
        /// A specific occurrence within an assembly where the comment is anchored.
        /// </summary>
        public string elementOccurrence { get; set; }

        /// <summary>
        /// A query string that may include additional element queries.
        /// </summary>
        public string elementQuery { get; set; }

        /// <summary>
        /// The content or text of the comment.
        /// </summary>
        public string message { get; set; }

        /// <summary>
        /// The parent comment's identifier, used for replies in a threaded discussion.
        /// </summary>
        public string parentId { get; set; }

        /// <summary>
        /// The version ID of the document where the comment is anchored.
        /// </summary>
        public string versionId { get; set; }

        /// <summary>
        /// Data related to the view in the UI, such as camera position and viewport, for rendering the comment.
        /// </summary>
        public CommentViewData viewData { get; set; }

        /// <summary>
        /// The workspace ID where the comment is to be added.
        /// </summary>
        public string workspaceId { get; set; }

    }


    /// <summary>
    /// Represents the view data for a new comment, providing camera and viewport settings to the Onshape UI.
    /// </summary>
    public class CommentViewData
    {
        /// <summary>
        /// The rotation angle of the camera view.
        /// </summary>
        public double angle { get; set; }

        /// <summary>
        /// The viewport dimensions of the camera view.
        /// </summary>
        public double[] cameraViewport { get; set; }

        /// <summary>
        /// The camera perspective setting.
        /// </summary>
        public bool isPerspective { get; set; }

        /// <summary>
        /// The view transformation matrix of the camera.
        /// </summary>
        public double[] viewMatrix { get; set; }
    }
}
