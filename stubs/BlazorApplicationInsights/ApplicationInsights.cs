// Stand-in for the BlazorApplicationInsights package (telemetry to Azure Application Insights),
// which no registry here serves: it only writes each tracked exception to the browser console.
using Microsoft.JSInterop;

namespace BlazorApplicationInsights
{
    public interface IApplicationInsights
    {
        Task TrackException(Error error);
    }

    public class Error
    {
        public string Message { get; set; }
        public string Stack { get; set; }
    }

    public class ApplicationInsights : IApplicationInsights
    {
        private readonly IJSRuntime _js;

        public ApplicationInsights(IJSRuntime js)
        {
            _js = js;
        }

        public async Task TrackException(Error error)
        {
            await _js.InvokeVoidAsync("console.error", "Tracked exception: " + error.Message, error.Stack);
        }
    }
}
