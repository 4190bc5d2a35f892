/*
 * Stand-in for the outside library's execution context: the service's base URL, whether the run
 * is interactive, and the client that makes the calls.
 */
using Onshape.Api.Client;

namespace Onshape.Api.ConsoleApp
{
    public class CommandExecutionContext
    {
        public string? BaseURL { get; set; }
        public bool InteractiveMode { get; set; }
        public OnshapeClient Client { get; set; } = null!;
    }
}
