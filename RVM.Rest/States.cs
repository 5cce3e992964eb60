/*
 * Gives five process states explicit numbers, 1 through 5.
 */
namespace RVM.Rest
{
    public enum States
    {
        /// <summary>
        /// Numbering starts at 1, so default(States), which is 0, matches no member.
        /// </summary>
        InitialState = 1,
        StartAcepting = 2,
        ATLeastOneBottler = 3,
        BottleRejected = 4,
        EndOfProcess = 5
    }
}
