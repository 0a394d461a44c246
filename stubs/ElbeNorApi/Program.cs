// Replacement for the company's web service: answers the app's calls from data.json and the reports folder beside it,
// checks the user's name and password and group on each call, and prints the downloads (audit) and e-mails it receives.
using System.Text.Json.Nodes;
using Newtonsoft.Json.Linq;

var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")))!;
var builder = WebApplication.CreateBuilder(args);
builder.Logging.ClearProviders();
var app = builder.Build();

JsonArray All(JsonNode? node, string name) => node?[name]?.AsArray() ?? new JsonArray();
JsonNode? Find(JsonNode? node, string list, string key, string? value) => All(node, list).FirstOrDefault(n => n![key]!.ToString() == value);
string? Role(JsonNode user, string? group) => (string?)user["Groups"]?[group ?? ""];
bool IsAdmin(string? role) => role == "Admin" || role == "AdminWithLinking";
string Day(JsonNode n) => DateTime.Today.AddDays(-(int)n["DaysSinceUpdate"]!).ToString("s");
JsonObject Pick(JsonNode n, params string[] names) => new JsonObject(names.Select(k => KeyValuePair.Create(k, n[k]?.DeepClone())));
IEnumerable<JsonNode> Categories(JsonNode group) => All(group, "Sections").SelectMany(s => All(s, "Categories")).Select(c => c!);
JsonObject Category(JsonNode c, JsonNode section) =>
    new JsonObject { ["ReportCategoryID"] = (int)c["ReportCategoryID"]!, ["ReportSectionID"] = (int)section["ReportSectionId"]!, ["Name"] = (string?)c["Name"],
        ["Comment"] = (string?)c["Comment"], ["DisplayOrder"] = (int?)c["DisplayOrder"], ["LastUpdatedDate"] = Day(c) };
IResult Json(JsonNode? node) => Results.Text(node?.ToJsonString() ?? "null", "application/json");

// A form post by a known user; where the form names a group, by one of its members.
void Post(string path, Func<IFormCollection, JsonNode, JsonNode?, IResult> answer) =>
    app.MapPost(path, async (HttpRequest request) =>
    {
        var form = await request.ReadFormAsync();
        var user = All(data, "Users").FirstOrDefault(u => (string?)u!["UserName"] == form["username"] && (string?)u!["Password"] == form["password"]);
        if (user == null) return Results.Unauthorized();
        var group = Find(data, "Groups", "GroupName", form["groupname"]);
        if (form.ContainsKey("groupname") && (group == null || Role(user, form["groupname"]) == null)) return Results.StatusCode(403);
        return answer(form, user, group);
    });

Post("/m/au/", (form, user, _) => Json(new JsonObject
{
    ["UserName"] = (string?)user["UserName"], ["DefaultGroup"] = (string?)user["DefaultGroup"], ["EmailAddress"] = (string?)user["Email"],
    ["Groups"] = new JsonArray(user["Groups"]!.AsObject().Select(m => Find(data, "Groups", "GroupName", m.Key)!).Select(g => (JsonNode)new JsonObject
    {
        ["GroupRole"] = Role(user, (string?)g["GroupName"]), ["GroupName"] = (string?)g["GroupName"], ["GroupOrder"] = (int)g["GroupOrder"]!, ["ViewSchedule"] = (bool)g["ViewSchedule"]!
    }).ToArray())
}));

Post("/m/sec/", (form, user, group) =>
    Json(new JsonArray(All(group, "Sections").Select(s => (JsonNode)Pick(s!, "ReportSectionId", "Name", "DisplayOrder", "Description")).ToArray())));

Post("/m/cat", (form, user, group) =>
{
    var section = Find(group, "Sections", "ReportSectionId", form["secid"]);
    return Json(new JsonArray(All(section, "Categories").Select(c => (JsonNode)Category(c!, section!)).ToArray()));
});

Post("/m/rlist", (form, user, group) =>
{
    var category = Categories(group!).FirstOrDefault(c => c["ReportCategoryID"]!.ToString() == form["catid"]);
    return Json(new JsonArray(All(category, "Reports").Select(r =>
    {
        var report = Pick(r!, "ReportID", "ReportName", "ReportPath", "Comment");
        report["UpdatedToday"] = (int)r!["DaysSinceUpdate"]! == 0 ? "Updated Today" : "";
        return (JsonNode)report;
    }).ToArray()));
});

Post("/m/rreport/t", (form, user, _) =>
{
    var group = All(data, "Groups").FirstOrDefault(g => Categories(g!).Any(c => Find(c, "Reports", "ReportPath", form["reportpath"]) != null));
    if (group == null || Role(user, (string?)group["GroupName"]) == null) return Results.NotFound();
    if (form.ContainsKey("reportid"))
        Console.WriteLine("audit: " + new JsonObject(new[] { "username", "reportid", "reportpath", "platform", "model", "version", "group" }
            .Select(k => KeyValuePair.Create(k, (JsonNode?)(string?)form[k]))).ToJsonString());
    var file = Path.Combine(AppContext.BaseDirectory, "reports", Path.GetFileName(form["reportpath"].ToString()));
    return Results.File(File.ReadAllBytes(file), "application/octet-stream");
});

Post("/m/about", (form, user, group) => Json(Pick(group!, "AboutText")));
Post("/m/contact", (form, user, group) => Json(Pick(group!, "ContactText")));
Post("/m/faq", (form, user, group) => Json(Pick(group!, "FAQText")));
Post("/m/alrt", (form, user, group) => Json(All(group, "Alerts").DeepClone()));
Post("/m/sch", (form, user, _) => Json(All(data, "Schedule").DeepClone()));

Post("/my/sec", (form, user, group) =>
    Json(new JsonArray(All(group, "Sections").Where(s => All(s, "Categories").Any(c => All(user, "Subscriptions").Any(id => id!.ToString() == c!["ReportCategoryID"]!.ToString())))
        .Select(s => (JsonNode)new JsonObject { ["SectionId"] = (int)s!["ReportSectionId"]!, ["SectionName"] = (string?)s["Name"], ["SectionDescription"] = (string?)s["Description"] }).ToArray())));

Post("/my/cat", (form, user, group) =>
{
    var section = Find(group, "Sections", "ReportSectionId", form["secid"]);
    return Json(new JsonArray(All(section, "Categories").Where(c => All(user, "Subscriptions").Any(id => id!.ToString() == c!["ReportCategoryID"]!.ToString()))
        .Select(c => (JsonNode)Category(c!, section!)).ToArray()));
});

// Users of the groups where the caller is an admin.
IEnumerable<JsonNode> Managed(JsonNode user) => All(data, "Users").Select(u => u!)
    .Where(u => u["Groups"]!.AsObject().Any(m => IsAdmin(Role(user, m.Key))));

Post("/m/usr", (form, user, _) => !user["Groups"]!.AsObject().Any(m => IsAdmin((string?)m.Value)) ? Results.StatusCode(403)
    : Json(new JsonArray(Managed(user).Select(u => (JsonNode)Pick(u, "UserName", "FirstName", "LastName")).ToArray())));

Post("/m/usr/det", (form, user, _) =>
{
    var other = Managed(user).FirstOrDefault(u => (string?)u["UserName"] == form["user"]);
    if (other == null) return Results.StatusCode(403);
    var details = Pick(other, "FirstName", "LastName", "UserName", "Email", "Phone", "Company", "DeptHead", "FoxContact", "Comment", "Locked", "Approved", "LastAccess");
    details["Roles"] = new JsonArray(other["Groups"]!.AsObject().Select(m => (JsonNode)JsonValue.Create(m.Key)).ToArray());
    return Json(details);
});

// The mail service's address: takes the message as JSON.
app.MapPost("/m/email", async (HttpRequest request) =>
{
    var message = JObject.Parse(await new StreamReader(request.Body).ReadToEndAsync());
    if (new[] { "From", "To", "Subject", "TextBody" }.Any(k => message[k] == null)) return Results.BadRequest();
    Console.WriteLine("email: " + message.ToString(Newtonsoft.Json.Formatting.None));
    return Results.Ok();
});

app.Run();
