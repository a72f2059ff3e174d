// The start: loads one board's scene, then reads typed clicks from standard input, one a line, and
// prints the screen after each.
using System;

Scene scene = Scene.Load(args.Length > 0 ? args[0] : "");
if (scene == null) {
    Console.WriteLine("Usage: dotnet run --project example -- 3|4|6");
    return 1;
}
Console.Write(scene.Screen());

string line;
while ((line = Console.ReadLine()) != null) {
    if (scene.Click(line.Trim())) {
        Console.Write(scene.Screen());
    } else {
        Console.WriteLine("Clicks: " + scene.Words + ".");
    }
}
return 0;
