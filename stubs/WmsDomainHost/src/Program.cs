// Example server host for CYLATRO.WMS.Domain: reads pairs of request type name (or IServiceName.MethodName) and JSON
// arguments, starts the module once and sends each request in order, printing one line per request.
using System.Text.Json;

namespace WmsDomainHost;

public static class Program
{
    /// <summary>Exit code 0 when every request ran (a refusal is an answer too), 1 when one failed, 2 for a wrong command line.</summary>
    public static async Task<int> Main(string[] args)
    {
        if (args.Length == 0 || args.Length % 2 != 0)
        {
            Console.Error.WriteLine("usage: WmsDomainHost <CommandOrQueryTypeName|IServiceName.MethodName> <json> [...]");
            return 2;
        }

        var requests = new List<object>();
        for (int i = 0; i < args.Length; i += 2)
        {
            try
            {
                requests.Add(DomainHost.ReadRequest(args[i], args[i + 1]));
            }
            catch (Exception e) when (e is ArgumentException || e is JsonException)
            {
                Console.Error.WriteLine(e.Message);
                return 2;
            }
        }

        var host = new DomainHost();
        int exitCode = 0;
        for (int i = 0; i < requests.Count; i++)
        {
            string answer = await host.RunAsync(requests[i]);
            Console.WriteLine(args[2 * i] + " -> " + answer);
            if (answer.StartsWith(DomainHost.Failed, StringComparison.Ordinal))
            {
                exitCode = 1;
            }
        }

        return exitCode;
    }
}
