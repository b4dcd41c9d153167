/*
 * Copies an edai.binds file from the current working directory into the Elite Dangerous bindings
 * folder under the user's local application data. Main checks that the source exists and asks for
 * confirmation when a file of that name is already there. It then copies with overwrite and
 * reports either success or the exception message, waiting for a key before every exit.
 */
using System;
using System.IO;

namespace BindingInstaller
{
    class Program
    {
        static void Main(string[] args)
        {
            //Main Elite appdata folder:
            //C:\Users\[User]\AppData\Local\Frontier Developments\Elite Dangerous
            //Binding folder:
            //C:\Users\[User]\AppData\Local\Frontier Developments\Elite Dangerous\Options\Bindings

            if (!File.Exists("edai.binds"))
            {
                // The relative name resolves against the process's current directory, which is the
                // program's folder only when the program is started from there.
                Console.WriteLine("Could not find \"edai.binds\" in the same folder as this program.");
                Console.WriteLine("Please put the \"edai.binds\" file in the same folder as this program and try again.");
                Console.WriteLine("Press any key to exit.");
                Console.ReadKey();
                return;
            }

            //Get the binding destnation
            string appDataDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // The target keeps the source file name, so only an existing edai.binds preset in that
            // folder can be replaced.
            string bindPath = Path.Combine(appDataDir, "Frontier Developments", "Elite Dangerous", "Options", "Bindings", "edai.binds");
            
            //Check if the file already exists, and if so, ask the user if they want to overwrite it
            if (File.Exists(bindPath))
            {
                Console.Write("There is already a binding named \"edai\". Do you want to overwrite it? (y/n) ");
                
                // Loops until y or n is pressed in either case; any other key prints a hint and
                // reads again.
                while (true)
                {
                    ConsoleKeyInfo key = Console.ReadKey();
                    // ReadKey echoes the pressed key, so this newline keeps later output off the
                    // prompt line.
                    Console.Write('\n');
                                        
                    if(key.KeyChar == 'n' || key.KeyChar == 'N')
                    {
                        Console.WriteLine("Process cancelled. Press any key to exit.");
                        Console.ReadKey();
                        return;
                    }
                    else if(key.KeyChar == 'y' || key.KeyChar == 'Y')
                    {
                        break;
                    }
                    else
                    {
                        Console.WriteLine("Unrecognized input. Please press 'y' or 'n'.");
                    }
                }
            }

            //Copy the file
            Console.WriteLine("Copying 'edai.binds' to Elite Dangerous appdata folder...");
            
            try
            {
                // Overwrite is true because the user has either confirmed or no file existed; a
                // missing Bindings folder or an access problem throws and is reported below.
                File.Copy("edai.binds", bindPath, true);
            }
            catch (Exception e)
            {
                Console.WriteLine("File copy failed. Exception text:\n" + e.Message);
                Console.WriteLine("\nPress any key to exit.");
                Console.ReadKey();
                return;
            }

            Console.WriteLine("Copy complete!");
            Console.WriteLine("You can now select EDAI control presets in-game at:\n\nOptions\n-> Controls\n--> Presets\n---> EDAI\n");
            Console.WriteLine("Press any key to exit.");
            // Waits so the console window stays open until the message has been read.
            Console.ReadKey();
        }
    }
}
