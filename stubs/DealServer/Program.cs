// A plain stand-in of the game's winning-deals server, bound to 127.0.0.1: it keeps the deals
// (jData as JSON) in the file named on its command line and answers the paths the game calls.
// Usage: DealServer FILE [PORT]; it prints "listening on port N" once it answers.
using System.Text.Json;
using System.Text.Json.Nodes;

string file = args[0];
List<JsonObject> deals = File.Exists(file)
    ? JsonNode.Parse(File.ReadAllText(file)).AsArray().Select(deal => deal.AsObject()).ToList()
    : new List<JsonObject>();
object guard = new object();
JsonObject none = new JsonObject { ["seed_id"] = -1 };

WebApplicationBuilder builder = WebApplication.CreateBuilder();
builder.Logging.ClearProviders();
WebApplication app = builder.Build();
app.Urls.Add("http://127.0.0.1:" + (args.Length > 1 ? args[1] : "0"));

int Int(JsonObject deal, string key) => deal[key]?.GetValue<int>() ?? 0;

// Per seed_id and draw_option, the deal with the fewest moves is kept.
app.MapPost("/api/winningdeals/add_or_update_deal_json", async (HttpRequest request) =>
{
    JsonObject deal = (await JsonNode.ParseAsync(request.Body)).AsObject();
    lock (guard)
    {
        JsonObject kept = deals.Find(d => Int(d, "seed_id") == Int(deal, "seed_id") && Int(d, "draw_option") == Int(deal, "draw_option"));
        if (kept == null || Int(deal, "move_count") < Int(kept, "move_count"))
        {
            deals.Remove(kept);
            deals.Add(deal);
            File.WriteAllText(file, new JsonArray(deals.Select(d => (JsonNode)d.DeepClone()).ToArray()).ToJsonString());
        }
    }
    return Results.Text("{}", "application/json");
});

// A kept deal with that draw option, one that another device sent when there is one.
app.MapGet("/api/winningdeals/get_winning_deal_for_device/device_id/{device}/draw_option/{draw:int}", (string device, int draw) =>
{
    lock (guard)
    {
        List<JsonObject> found = deals.FindAll(d => Int(d, "draw_option") == draw);
        List<JsonObject> others = found.FindAll(d => (string)d["device_id"] != device);
        if (others.Count > 0) found = others;
        return Results.Text((found.Count > 0 ? found[Random.Shared.Next(found.Count)] : none).ToJsonString(), "application/json");
    }
});

app.MapGet("/api/winningdeals/get_winning_deal_by_seed_id/seed_id/{seed:int}/draw_option/{draw:int}", (int seed, int draw) =>
{
    lock (guard)
    {
        JsonObject deal = deals.Find(d => Int(d, "seed_id") == seed && Int(d, "draw_option") == draw);
        return Results.Text((deal ?? none).ToJsonString(), "application/json");
    }
});

// A kept deal picked by the date, else a seed made from the date.
app.MapGet("/api/winningdeals/get_deal_of_the_day", () =>
{
    DateTime today = DateTime.UtcNow;
    int day = today.Year * 10000 + today.Month * 100 + today.Day;
    lock (guard)
    {
        JsonObject deal = deals.Count > 0 ? deals[day % deals.Count] : new JsonObject { ["seed_id"] = day % 19999 + 1 };
        return Results.Text(deal.ToJsonString(), "application/json");
    }
});

await app.StartAsync();
Console.WriteLine("listening on port " + new Uri(app.Urls.First()).Port);
await app.WaitForShutdownAsync();
