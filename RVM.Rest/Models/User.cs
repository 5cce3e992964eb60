/*
 * UserService.GetUser looks users up by Tarjeta, and the other UserService queries filter on
 * Active; Active is a string here, while Recolector is an int.
 */
namespace RVM.Rest.Models
{
    public class User
    {
        public string id { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string phone { get; set; }
        public string password { get; set; }
        public string created_at { get; set; }
        public string updated_at { get; set; }
        public object deleted_at { get; set; }
        public string active { get; set; }
        public string Tarjeta { get; set; }
        public int Recolector { get; set; }
    }
}
