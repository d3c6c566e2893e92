// Stand-in for the phone: starts the app on the platform named by the first argument (Android by
// default, or iOS), then reads `tap N`, `type N TEXT` and `quit` from standard input.
using System;
using StandIns;

var phone = new Phone(args.Length > 0 ? args[0] : "Android");
Console.WriteLine(phone.Screen());
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    if (!phone.Command(line))
    {
        Console.WriteLine("Type: tap N, type N TEXT, or quit");
    }
    Console.WriteLine(phone.Screen());
}
