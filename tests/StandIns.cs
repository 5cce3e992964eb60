using Newtonsoft.Json.Linq;
using RVM.Stubs;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RVM.Tests
{
    /// <summary>
    /// Starts the local and remote JSON stand-ins, seeded from stubs/, on the ports of this
    /// project's App.config, anew for every test.
    /// </summary>
    public abstract class StandIns : IDisposable
    {
        protected readonly JsonServiceStub Local = new JsonServiceStub("http://localhost:5180/", "local.json");
        protected readonly JsonServiceStub Remote = new JsonServiceStub("http://localhost:5190/", "remote.json");

        protected static List<JObject> Rows(JsonServiceStub service, string table)
        {
            lock (service.Tables)
            {
                List<JObject> rows;
                return service.Tables.TryGetValue(table, out rows) ? rows.ToList() : new List<JObject>();
            }
        }

        public void Dispose()
        {
            Local.Dispose();
            Remote.Dispose();
        }
    }
}
