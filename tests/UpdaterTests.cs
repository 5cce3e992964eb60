using RVM.RemoteUpdate;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace RVM.Tests
{
    /// <summary>
    /// Runs RVM.RemoteUpdate from its entry point, with a typed line, against the stand-ins.
    /// </summary>
    public class UpdaterTests : StandIns
    {
        void RunUpdater(string typed)
        {
            // Standard input now yields the typed text and a newline, so a ReadLine in the updater
            // gets an empty string for "" rather than null for end of input.
            Console.SetIn(new StringReader(typed + Environment.NewLine));
            // The entry point is static, so no instance is given. It runs on the test thread and
            // finishes before the assertions, and any exception it throws arrives wrapped in
            // TargetInvocationException.
            typeof(UpdateSystem).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
        }

        string[] Ids(Stubs.JsonServiceStub service, string table)
        {
            // Sorted so the comparisons do not depend on the order in which rows were added.
            return Rows(service, table).Select(r => (string)r["id"]).OrderBy(id => id).ToArray();
        }

        [Fact]
        public void StartRecordsTheFileVersionInTheWatchdog()
        {
            RunUpdater("");

            // The expected value is read from the same assembly file, so the test holds for
            // whatever version the build stamps.
            string version = FileVersionInfo.GetVersionInfo(typeof(UpdateSystem).Assembly.Location).FileVersion;
            Assert.Equal(version, (string)Rows(Local, "watchdog")[0]["UpdaterVersion"]);
        }

        [Fact]
        public void StartDownloadsTheSponsors()
        {
            RunUpdater("");

            Assert.Equal(new[] { "s1", "s2" }, Ids(Local, "patrocinadores"));
        }

        [Fact]
        public void StartReplacesTheLocalUsersWithTheRemoteOnes()
        {
            RunUpdater("");

            // The local seed holds u1 and u9 (see the next test) and the remote holds u1 and u2.
            // The local list must end as exactly u1 and u2, so u9 is removed.
            Assert.Equal(new[] { "u1", "u2" }, Ids(Local, "users"));
        }

        [Fact]
        public void AnEmptyRemoteUserListKeepsTheLocalUsers()
        {
            // With no remote users the download is empty, and the local u1 and u9 must survive
            // instead of being wiped.
            Remote.Tables["users"].Clear();

            RunUpdater("");

            Assert.Equal(new[] { "u1", "u9" }, Ids(Local, "users"));
        }

        [Fact]
        public void StartDownloadsTheMachineCapacity()
        {
            RunUpdater("");

            Assert.Equal("500", (string)Rows(Local, "config")[0]["capacidad_total"]);
        }

        [Fact]
        public void SyncUploadsTheMachineFaultsMaterialAndPoints()
        {
            RunUpdater("");

            // The counters 120 and 15 reach the remote machine row. The fault, material and point
            // rows are copied to the remote tables, and the local tables are emptied.
            var maquina = Rows(Remote, "maquinas")[0];
            Assert.Equal(120f, (float)maquina["EnvasesDepositados"]);
            Assert.Equal(15f, (float)maquina["EnvasesDonados"]);
            Assert.Equal(new[] { "f1" }, Ids(Remote, "fallas"));
            Assert.Equal(new[] { "m1", "m2" }, Ids(Remote, "material"));
            Assert.Equal(new[] { "p1", "p2" }, Ids(Remote, "puntos"));
            Assert.Empty(Rows(Local, "fallas"));
            Assert.Empty(Rows(Local, "material"));
            Assert.Empty(Rows(Local, "puntos"));
        }

        [Fact]
        public void AnUploadThatTheRemoteServiceRejectsKeepsTheLocalRows()
        {
            // Removed remote tables answer 404, so each upload fails and the local rows must stay;
            // local deletion has to wait for a successful upload.
            Remote.Tables.Remove("fallas");
            Remote.Tables.Remove("material");
            Remote.Tables.Remove("puntos");

            RunUpdater("");

            Assert.Equal(new[] { "f1" }, Ids(Local, "fallas"));
            Assert.Equal(new[] { "m1", "m2" }, Ids(Local, "material"));
            Assert.Equal(new[] { "p1", "p2" }, Ids(Local, "puntos"));
        }

        [Fact]
        public void ARemoteCollectionResetsTheCountersOnBothSides()
        {
            // Recolectada = 1 wins over Suspender = 1: the counters go to zero on both sides, both
            // remote flags return to "0" and the local Suspender ends at 0.
            Remote.Tables["maquinas"][0]["Recolectada"] = "1";
            Remote.Tables["maquinas"][0]["Suspender"] = "1";

            RunUpdater("");

            var config = Rows(Local, "config")[0];
            var maquina = Rows(Remote, "maquinas")[0];
            Assert.Equal(0f, (float)config["EnvasesDepositados"]);
            Assert.Equal(0f, (float)config["EnvasesDonados"]);
            Assert.Equal(0, (int)config["Suspender"]);
            Assert.Equal(0f, (float)maquina["EnvasesDepositados"]);
            Assert.Equal(0f, (float)maquina["EnvasesDonados"]);
            Assert.Equal("0", (string)maquina["Recolectada"]);
            Assert.Equal("0", (string)maquina["Suspender"]);
        }

        [Theory]
        [InlineData("1", 0, 1)]
        [InlineData("0", 1, 0)]
        public void TheRemoteSuspensionReachesTheLocalConfig(string remote, int localBefore, int localAfter)
        {
            Remote.Tables["maquinas"][0]["Suspender"] = remote;
            // The local flag is an integer while the remote one is text. Each case starts the
            // local flag at the opposite value, so only a copy of the remote value passes.
            Local.Tables["config"][0]["Suspender"] = localBefore;

            RunUpdater("");

            Assert.Equal(localAfter, (int)Rows(Local, "config")[0]["Suspender"]);
        }

        [Theory]
        [InlineData(-60)]
        [InlineData(0)]
        public void AStalledFrontEndRaisesAnUrgentTaskFrom11(int watchdogMinutes)
        {
            Local.Tables["watchdog"][0]["watchdog"] = DateTime.Now.AddMinutes(watchdogMinutes).ToString("yyyy-MM-dd HH:mm");

            RunUpdater("");

            var tasks = Rows(Remote, "mantenimiento");
            // A task is expected only when the watchdog is more than five minutes old and the hour
            // is 11 or later. For example, -60 at 14:00 expects one task, -60 at 09:00 expects
            // none, and 0 never expects one.
            bool expected = watchdogMinutes < -5 && DateTime.Now.Hour > 10;
            Assert.Equal(expected ? 1 : 0, tasks.Count);
            if (expected)
            {
                Assert.Equal("RVM-0001", (string)tasks[0]["maquina_id"]);
                Assert.Equal("PENDIENTE", (string)tasks[0]["estado"]);
                Assert.Equal("URGENTE", (string)tasks[0]["prioridad"]);
            }
        }

        [Fact]
        public void WithoutTheRemoteServiceASyncRecordsANoInternetFault()
        {
            // With the remote service closed, requests to it fail, and exactly one fault with this
            // description must be written locally for the machine.
            Remote.Dispose();

            RunUpdater("");

            var fallas = Rows(Local, "fallas").Where(f => (string)f["description"] == "UpdateSystem: No hay internet").ToList();
            Assert.Single(fallas);
            Assert.Equal("RVM-0001", (string)fallas[0]["maquina_id"]);
        }

        [Fact]
        public void TypingGoMergesTheRemoteParticipants()
        {
            RunUpdater("go");

            // ToDictionary also fails the test if the merge leaves two local rows with one id. The
            // expected points and start date follow from the participant rows of both seed files.
            var participantes = Rows(Local, "participantes").ToDictionary(p => (string)p["id"]);
            Assert.Equal(35f, (float)participantes["pa1"]["puntos"]);
            Assert.Equal("2026-03-01", (string)participantes["pa1"]["fecha_inicio"]);
            Assert.Equal(7f, (float)participantes["pa2"]["puntos"]);
            Assert.Equal(40f, (float)participantes["008d774b-1527-467b-8be9-e2a23a6ac097"]["puntos"]);
        }
    }
}
