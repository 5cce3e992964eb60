// Stand-in for the machine's local JSON service and for the central (remote) one, which cannot be
// had here. It serves POST {base}{table}/{action} with select, insert, update and delete over
// tables kept in memory, loaded at start from a seed file { "table": [rows] }; a table that the seed
// file lacks answers 404, and any GET answers 200.
// Usage: mono JsonServiceStub.exe http://localhost:5080/ stubs/local.json
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace RVM.Stubs
{
    public class JsonServiceStub : IDisposable
    {
        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

        readonly HttpListener listener = new HttpListener();
        public readonly Dictionary<string, List<JObject>> Tables;

        public JsonServiceStub(string baseAddress, string seedFile)
        {
            Tables = JsonConvert.DeserializeObject<Dictionary<string, List<JObject>>>(File.ReadAllText(seedFile), Settings);
            listener.Prefixes.Add(baseAddress);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        static void Main(string[] args)
        {
            using (new JsonServiceStub(args[0], args[1]))
            {
                Console.WriteLine("JSON service stand-in at " + args[0] + ", seeded from " + args[1]);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // the listener was closed
                }

                string answer = "";
                if (context.Request.HttpMethod == "POST")
                {
                    string[] path = context.Request.Url.AbsolutePath.TrimEnd('/').Split('/');
                    string table = path[path.Length - 2], action = path[path.Length - 1];
                    JArray body = JsonConvert.DeserializeObject<JArray>(new StreamReader(context.Request.InputStream).ReadToEnd(), Settings);
                    lock (Tables)
                    {
                        answer = Handle(table, action, body);
                    }
                    if (answer == null)
                    {
                        context.Response.StatusCode = 404;
                        answer = "";
                    }
                    Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + table + "/" + action + ": " + body.Count + " item(s)");
                }

                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        string Handle(string table, string action, JArray body)
        {
            List<JObject> rows;
            if (!Tables.TryGetValue(table, out rows))
            {
                return null;
            }

            switch (action)
            {
                case "select":
                    var data = rows.Where(r => body.All(f => Text(r, (string)f["FilterField"]) == (string)f["FilterValue"])).ToList();
                    return JsonConvert.SerializeObject(new { code = 200, data });
                case "insert":
                    foreach (JObject row in body)
                    {
                        string id = Text(row, "id");
                        if (id == null)
                        {
                            row[row.Property("id", StringComparison.OrdinalIgnoreCase)?.Name ?? "id"] = Guid.NewGuid().ToString();
                        }
                        else if (rows.Any(r => Text(r, "id") == id))
                        {
                            continue; // the primary key refuses a second row with the same id
                        }
                        rows.Add(row);
                    }
                    break;
                case "update":
                    foreach (JObject row in body)
                    {
                        int i = rows.FindIndex(r => Text(r, "id") == Text(row, "id"));
                        if (i >= 0)
                        {
                            rows[i] = row;
                        }
                    }
                    break;
                case "delete":
                    var ids = body.Select(d => Text((JObject)d, "id")).ToList();
                    rows.RemoveAll(r => ids.Contains(Text(r, "id")));
                    break;
            }
            return JsonConvert.SerializeObject(new { code = 200 });
        }

        /// <summary>
        /// The field's value as text, its name matched without regard to case as SQL columns are.
        /// </summary>
        static string Text(JObject row, string field)
        {
            JToken value = row.GetValue(field, StringComparison.OrdinalIgnoreCase);
            return value == null || value.Type == JTokenType.Null ? null : (string)value;
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
