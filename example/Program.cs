// Builds the level given (1 to 6) and plays it from commands typed one a line:
//   wait SECONDS | click OBJECT | press COMPONENT.METHOD [ARGUMENTS]
using System;
using System.Globalization;

Scene.Build(int.Parse(args[0]));
Console.WriteLine(Scene.Show());
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        switch (words.Length == 0 ? "" : words[0])
        {
            case "wait": Scene.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "click": Scene.Click(words[1]); break;
            case "press": Scene.Press(words[1], words[2..]); break;
            default: Console.WriteLine("commands: wait SECONDS | click OBJECT | press COMPONENT.METHOD [ARGUMENTS]"); continue;
        }
        Console.WriteLine(Scene.Show());
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + (e.InnerException ?? e).Message);
    }
}
