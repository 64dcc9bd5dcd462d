#region Using Statements

#endregion

namespace landaTra
{
#if WINDOWS || XBOX
    static class FlyingProgram
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (BuglyGame game = new BuglyGame())
            {
                game.Run();
            }
        }
    }
#endif
}
