/*
 * Rollback bar position as an integer index, together with the serialization version and source
 * microversion strings.
 */
using Newtonsoft.Json;

namespace OnshapeApi{

    public class OnshapePartStudioRollbackBar{
        public int rollbackIndex { get; set; }
        public string serializationVersion { get; set; }
        public string sourceMicroversion { get; set; }
    }
}
