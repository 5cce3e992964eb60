/*
 * Names three choices for points: Print, Acumulate or Donate.
 */
namespace RVM.Rest
{
    public enum PointsDestination 
    {
        Print, 
        Acumulate,
        Donate
    }
}
