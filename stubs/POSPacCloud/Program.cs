// Stand-in for the POSPac Cloud web API (a server that can't be had here), for the POSPac uploader.
// It serves the paths and JSON shapes that the uploader's API classes call: it keeps projects in memory,
// stores uploaded files on disk (one folder per project and data group), hands out upload URLs that point
// back at itself (multipart parts with an ETag, then their assembly), records the status the uploader sets,
// reports project status and details, browses the stored folders and serves their files for download.
// Sign-in is a plain stand-in: any non-empty client id and secret get a token, and every other /api call
// needs one. The entitlement check answers not entitled unless a test granted it (POST /standin/entitlements/{id}).
// Start: dotnet run --project stubs/POSPacCloud -- --urls http://127.0.0.1:<port> [--DataRoot <folder>]
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
string dataRoot = Path.GetFullPath(builder.Configuration["DataRoot"] ?? Path.Combine(Path.GetTempPath(), "pospaccloud-standin-" + Environment.ProcessId));
Directory.CreateDirectory(dataRoot);

var tokens = new ConcurrentDictionary<string, bool>();
var projects = new ConcurrentDictionary<string, JsonObject>();
var entitled = new ConcurrentDictionary<string, bool>();
var uploadSlots = new ConcurrentDictionary<string, string>();   // file id -> stored file path
var downloadKeys = new ConcurrentDictionary<string, string>();  // download key -> stored file path
var partETags = new ConcurrentDictionary<string, string>();     // stored part path -> the ETag it was answered with

IResult Error(int statusCode, string message) =>
    Results.Json(new JsonObject { ["status"] = "error", ["message"] = message }, statusCode: statusCode);
IResult Success(string message, JsonNode data) =>
    Results.Json(new JsonObject { ["status"] = "success", ["message"] = message, ["data"] = data });
async Task<JsonObject> Body(HttpRequest request) => (JsonObject)await JsonNode.ParseAsync(request.Body);
string InputFolder(string projectId) => Path.Combine(dataRoot, projectId, "input");
string NewKey() => Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
string BaseUrl(HttpRequest request) => request.Scheme + "://" + request.Host;

// every /api call but the token request carries a token that this stand-in issued
app.Use(async (context, next) =>
{
    string path = context.Request.Path.Value ?? "";
    string authorization = context.Request.Headers.Authorization.ToString();
    if (path.StartsWith("/api/") && path != "/api/auth/token"
        && !(authorization.StartsWith("Bearer ") && tokens.ContainsKey(authorization.Substring(7))))
    {
        await Error(401, "Unauthorized: the access token is missing or was not issued").ExecuteAsync(context);
        return;
    }
    await next();
});

app.MapPost("/api/auth/token", async (HttpRequest request) =>
{
    var body = await Body(request);
    if (string.IsNullOrEmpty((string)body["client_id"]) || string.IsNullOrEmpty((string)body["client_secret"]))
        return Error(401, "Invalid client credentials");
    string token = NewKey();
    tokens[token] = true;
    return Results.Json(new JsonObject { ["access_token"] = token, ["expires_in"] = 3600 });
});

app.MapPost("/api/projects", async (HttpRequest request) =>
{
    var project = await Body(request);
    string id = NewKey();
    project["id"] = id;
    project["status"] = "CREATED";
    projects[id] = project;
    Directory.CreateDirectory(InputFolder(id));
    Directory.CreateDirectory(Path.Combine(dataRoot, id, "output"));
    Directory.CreateDirectory(Path.Combine(dataRoot, id, "executionData"));
    return Results.Json(new JsonObject { ["status"] = "success", ["message"] = "Project created", ["data"] = new JsonObject { ["project"] = project.DeepClone() } }, statusCode: 201);
});

app.MapPut("/api/projects/{id}", async (string id, HttpRequest request) =>
{
    if (!projects.TryGetValue(id, out var project))
        return Error(404, "Project not found: " + id);
    foreach (var property in await Body(request))
    {
        if (property.Value != null)
            project[property.Key] = property.Value.DeepClone();
    }
    return Success("Project updated", new JsonObject { ["project"] = project.DeepClone() });
});

app.MapGet("/api/projects/{id}", (string id) =>
{
    if (!projects.TryGetValue(id, out var project))
        return Error(404, "Project not found: " + id);
    var details = (JsonObject)project.DeepClone();
    details["_id"] = id;
    details["inputDirectory"] = id + "/input";
    details["outputDirectory"] = id + "/output";
    details["executionDataDirectory"] = id + "/executionData";
    return Results.Json(details);
});

app.MapPut("/api/features/", async (HttpRequest request) =>
{
    var body = await Body(request);
    if (!projects.TryGetValue((string)body["projectId"] ?? "", out var project))
        return Error(404, "Project not found: " + body["projectId"]);
    project["features"] = body["featureList"]?.DeepClone();
    return Success("Project features updated", new JsonObject());
});

app.MapGet("/api/entitlements/checkEntitlement/{id}", (string id) =>
{
    if (!projects.ContainsKey(id))
        return Error(404, "Project not found: " + id);
    return entitled.ContainsKey(id) ? Success("Entitled", new JsonObject()) : Error(403, "Not entitled to process this project");
});

// the tests' own call: grants the entitlement of one project
app.MapPost("/standin/entitlements/{id}", (string id) => { entitled[id] = true; return Results.Ok(); });

app.MapPost("/api/execution/prepare", async (HttpRequest request) =>
{
    var body = await Body(request);
    string projectId = (string)body["projectId"] ?? "";
    if (!projects.ContainsKey(projectId))
        return Error(404, "Project not found: " + projectId);

    JsonObject Slot(JsonNode file, string group)
    {
        string name = Path.GetFileName((string)file["FileName"]);
        bool multipart = (bool?)file["IsMultipart"] ?? false;
        string id = NewKey();
        uploadSlots[id] = Path.Combine(InputFolder(projectId), group, name);
        string url = BaseUrl(request) + "/uploads/" + id + (multipart ? "?partNumber=*" : "");
        return new JsonObject { ["id"] = id, ["name"] = name, ["url"] = url, ["isMultipart"] = multipart };
    }
    JsonArray Slots(string requestName, string group) => body[requestName] is JsonArray files
        ? new JsonArray(files.Select(file => (JsonNode)Slot(file, group)).ToArray()) : null;

    var data = new JsonObject
    {
        ["posbat"] = body["posbat"] == null ? null : Slot(body["posbat"], ""),
        ["pos"] = Slots("pos", "posFiles"),
        ["base"] = Slots("base", "base"),
        ["photoId"] = Slots("photoId", "PhotoId"),
        ["lidar"] = Slots("lidar", "Lidar"),
        ["custom"] = Slots("customFiles", "customFiles")
    };
    return Success("Upload URLs prepared", data);
});

// the upload URLs handed out above: a whole file, or one part of a multipart upload
app.MapPut("/uploads/{id}", async (string id, HttpRequest request, HttpResponse response) =>
{
    if (!uploadSlots.TryGetValue(id, out string target))
        return Error(404, "Unknown upload URL");
    string partNumber = request.Query["partNumber"];
    if (partNumber != null)
        target = target + ".part" + int.Parse(partNumber);
    Directory.CreateDirectory(Path.GetDirectoryName(target));
    using (var memory = new MemoryStream())
    {
        await request.Body.CopyToAsync(memory);
        await File.WriteAllBytesAsync(target, memory.ToArray());
        string etag = "\"" + Convert.ToHexString(MD5.HashData(memory.ToArray())).ToLowerInvariant() + "\"";
        if (partNumber != null)
            partETags[target] = etag;
        response.Headers.ETag = etag;
    }
    return Results.Ok();
});

app.MapPost("/api/execution/assemble", async (HttpRequest request) =>
{
    var body = await Body(request);
    if (!uploadSlots.TryGetValue((string)body["fileId"] ?? "", out string target))
        return Error(404, "Unknown file id");
    var parts = body["uploadParts"]?["parts"]?.AsArray().OrderBy(part => (int)part["part_number"]).ToList();
    if (parts == null || parts.Count == 0)
        return Error(400, "No parts to assemble");
    foreach (var part in parts)
    {
        string partPath = target + ".part" + (int)part["part_number"];
        if (!partETags.TryGetValue(partPath, out string etag) || etag != (string)part["etag"])
            return Error(400, "Part " + part["part_number"] + " is missing or its ETag differs");
    }
    using (var assembled = File.Create(target))
    {
        foreach (var part in parts)
        {
            string partPath = target + ".part" + (int)part["part_number"];
            using (var partStream = File.OpenRead(partPath))
                await partStream.CopyToAsync(assembled);
            File.Delete(partPath);
            partETags.TryRemove(partPath, out _);
        }
    }
    return Success("File assembled", new JsonObject());
});

app.MapPost("/api/projects/upload/finish", async (HttpRequest request) =>
{
    var body = await Body(request);
    if (!projects.TryGetValue((string)body["id"] ?? "", out var project))
        return Error(404, "Project not found: " + body["id"]);
    project["uploadFinished"] = true;
    return Success("Upload finished", new JsonObject());
});

app.MapPut("/api/projects/status/{id}", async (string id, HttpRequest request) =>
{
    if (!projects.TryGetValue(id, out var project))
        return Error(404, "Project not found: " + id);
    project["status"] = (string)(await Body(request))["status"];
    return Success("Project status updated", new JsonObject { ["project"] = project.DeepClone() });
});

app.MapGet("/api/projects/status/{id}", (string id) =>
{
    if (!projects.TryGetValue(id, out var project))
        return Error(404, "Project not found: " + id);
    return Success("Project status", new JsonObject
    {
        ["projectId"] = id,
        ["projectName"] = (string)project["name"],
        ["projectStatus"] = (string)project["status"],
        ["results"] = new JsonArray()
    });
});

app.MapPost("/api/projects/browse-path", async (HttpRequest request) =>
{
    JsonObject Browse(string folder)
    {
        string[] folders = Directory.GetDirectories(folder).OrderBy(d => d).ToArray();
        string[] files = Directory.GetFiles(folder).OrderBy(f => f).ToArray();
        return new JsonObject
        {
            ["name"] = Path.GetFileName(folder),
            ["items"] = new JsonObject
            {
                ["directoryList"] = new JsonObject
                {
                    ["count"] = folders.Length,
                    ["directories"] = new JsonArray(folders.Select(d => (JsonNode)Browse(d)).ToArray())
                },
                ["fileList"] = new JsonObject
                {
                    ["count"] = files.Length,
                    ["files"] = new JsonArray(files.Select(file =>
                    {
                        string key = NewKey();
                        downloadKeys[key] = file;
                        return (JsonNode)new JsonObject
                        {
                            ["id"] = key,
                            ["path"] = Path.GetRelativePath(dataRoot, file).Replace('\\', '/'),
                            ["size"] = new FileInfo(file).Length,
                            ["download"] = new JsonObject { ["url"] = BaseUrl(request) + "/downloads/" + key }
                        };
                    }).ToArray())
                }
            }
        };
    }

    var contents = new JsonArray();
    foreach (var directory in (await Body(request))["directoryPaths"]?.AsArray() ?? new JsonArray())
    {
        string folder = Path.GetFullPath(Path.Combine(dataRoot, (string)directory["path"] ?? ""));
        if (!folder.StartsWith(dataRoot + Path.DirectorySeparatorChar) || !Directory.Exists(folder))
            return Error(404, "Directory not found: " + directory["path"]);
        contents.Add(Browse(folder));
    }
    return Results.Json(new JsonObject { ["status"] = "success", ["directoryContents"] = contents });
});

// the download URLs handed out by browse-path
app.MapGet("/downloads/{key}", (string key) =>
    downloadKeys.TryGetValue(key, out string file) ? Results.File(file, "application/octet-stream") : Error(404, "Unknown download URL"));

app.Run();
