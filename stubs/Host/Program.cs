// Stand-in for the phone (see Phone.cs and Screen.cs): starts the app, prints its screen, then reads
// one command a line from standard input until "quit" or the end of input.
namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var screen = new Screen(Console.Out);
            Console.WriteLine(screen.Run("show"));
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                Console.WriteLine("> " + line);
                Console.WriteLine(screen.Run(line));
            }
        }
    }
}
