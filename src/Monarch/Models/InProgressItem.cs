/*
 * Pairs a pre-upload item with an Onshape document reference. The document reference stays null
 * until it is assigned after construction.
 */
using Monarch.Enums;
using Newtonsoft.Json;
using OnshapeApi;

namespace Monarch.Models
{
    public class InProgressItem
    {
        public PreUploadItem PreUploadItem { get; set; }
        public OnshapeDoc OnshapeDocument { get; set; }

        public InProgressItem(PreUploadItem item)
        {
            PreUploadItem = item;
        }
    }
}
