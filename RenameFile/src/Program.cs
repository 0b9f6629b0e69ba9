/*
 * Moves or renames the file given as the first argument to the second path.
 */
using System.IO;

namespace RenameFile
{
    class Program
    {
        static void Main(string[] args)
        {
            File.Move(args[0], args[1]);
        }
    }
}
