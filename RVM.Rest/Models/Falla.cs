/*
 * Active always reads 1, and both timestamps read the current local time as yyyy-MM-dd HH:mm;
 * their setters discard any assigned value.
 */
using System;

namespace RVM.Rest.Models
{
    public class Falla
    {
        public string id { get; set; }
        public string description { get; set; }
        public int Active { get { return 1; } set { } }
        public string created_at { get { return DateTime.Now.ToString("yyyy-MM-dd HH:mm"); } set { } }
        public string updated_at { get { return DateTime.Now.ToString("yyyy-MM-dd HH:mm"); } set { } }
        public string maquina_id { get; set; }
    }
}
