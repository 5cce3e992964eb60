/*
 * WatchdogService reads the first record whose Active is "1" and posts updates as a one-element
 * array; wd_counter and Active are ints and the rest are strings.
 */
namespace RVM.Rest.Models
{
    public class Watchdog
    {
        public string id { get; set; }
        public string FrontendVersion { get; set; }
        public string UpdaterVersion { get; set; }
        public string SerialParserVersion { get; set; }
        public string PLCParserVersion { get; set; }
        public string watchdog { get; set; }
        public int wd_counter { get; set; }
        public int Active { get; set; }
    }
}
