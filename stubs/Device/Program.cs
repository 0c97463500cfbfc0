// Stand-in for the device: starts the app, then reads a user's commands and prints the screen after each.
using System;

namespace OBRIVIK.MOB.PRO.Device
{
    public static class Program
    {
        public static void Main()
        {
            var device = new Device();
            Console.WriteLine(device.Start());
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                if (line.Trim().Length > 0)
                {
                    Console.WriteLine(device.Execute(line));
                }
            }
        }
    }
}
