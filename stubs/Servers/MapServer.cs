// Stand-in for the game's map server pages publishmap.php and ES2.php (own code, written from
// CampaignEditor's calls): a published map gets an id, then its text is uploaded as map_<id>.txt.
// Both are kept plain under the data folder, in MapServer/ (ES2 entries: one JSON object of tags).
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Servers
{
    public sealed partial class WebServer
    {
        // The key that the map publishing hash is salted with (the placeholder of the game's code).
        const string MapKey = "YOUR_SECRET_KEY";

        const string MapList = "MapServer/maps.txt?tag=maps";

        // A request's query, plus its posted body (an upload) as the field "data".
        static NameValueCollection Query(HttpListenerRequest request)
        {
            if (!request.HasEntityBody) return request.QueryString;
            NameValueCollection q = new NameValueCollection(request.QueryString);
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8)) q["data"] = reader.ReadToEnd();
            return q;
        }

        // Registers a map: replies its new id, or "§bad" (the game's failure answer).
        [Page("publishmap.php")]
        string PublishMap(NameValueCollection q)
        {
            string creator = q["Creator"], name = q["Name"];
            if (string.IsNullOrEmpty(creator) || string.IsNullOrEmpty(name) || string.IsNullOrEmpty(q["Type"])) return "§bad";
            byte[] md5 = MD5.HashData(Encoding.UTF8.GetBytes(creator + name + MapKey));
            if (!string.Equals(q["hash"], System.Convert.ToHexString(md5), System.StringComparison.OrdinalIgnoreCase)) return "§bad";
            JArray maps = ES2.Exists(MapList) ? ES2.Load<JArray>(MapList) : new JArray();
            int id = maps.Count + 1;
            maps.Add(new JObject { ["id"] = id, ["creator"] = creator, ["name"] = name, ["description"] = q["Description"] ?? "",
                ["type"] = q["Type"], ["size"] = q["Size"] ?? "", ["tier"] = q["Tier"] ?? "" });
            ES2.Save(maps, MapList);
            return id.ToString();
        }

        // Stores an upload (ES2Web) as tag "tag" of the file "webfilename"; an empty reply means done.
        [Page("ES2.php")]
        string Upload(NameValueCollection q)
        {
            string file = Path.GetFileName(q["webfilename"] ?? ""), tag = q["tag"], data = q["data"];
            if (file == "" || string.IsNullOrEmpty(tag) || data == null) return "Missing webfilename, tag or data";
            ES2.Save(JToken.Parse(data), "MapServer/" + file + "?tag=" + tag);
            return "";
        }
    }
}
