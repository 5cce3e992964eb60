/*
 * Classifies a scanned item as not valid, a duplicated bottle or a valid bottle.
 */
namespace RVM.Rest.Models
{
    public enum ScannedClasification
    {
       NotValid,
       DuplicatedBottle,
       ValidBottle
    }
}
