// Starts the game as the engine would, then runs it from commands typed one a line; see README.md.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// The fixed step of each simulated frame: a wait of 1 second runs Math.Round(1 / (1/30f)) = 30
    /// frames, and a wait under half a frame, such as 0.01, runs none.
    /// </summary>
    const float Frame = 1 / 30f;

    public static void Main(string[] _args)
    {
        // Restart mode is on when "restart" is any one of the arguments, not only the first.
        Scenes.Register(_args.Contains("restart"));
        // Scene 0 is built here, but its scripts get Awake and Start only on the first
        // Player.Frame, so none of them runs before the first wait.
        Player.LoadScene(0);
        string line;
        // The loop also ends when a script quits the game during a wait, or when input runs out.
        while (!Player.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            if (!Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
                Console.WriteLine("usage: wait S | touch X Y | lift | back | send OBJECT METHOD [INT] | show | quit");
    }

    static bool Number(string _text, out float _value)
    {
        return float.TryParse(_text, NumberStyles.Float, CultureInfo.InvariantCulture, out _value);
    }

    static bool Command(string[] _words)
    {
        float x, y;
        int value = 0;
        // Splitting drops empty entries, so a blank line matches no case and prints the usage.
        switch (_words.Length == 0 ? "" : _words[0])
        {
            case "wait" when _words.Length == 2 && Number(_words[1], out x):
                // In real time, as on the phone: the game's saved time stamps follow the clock.
                Stopwatch clock = Stopwatch.StartNew();
                for (int i = 1; i <= Math.Round(x / Frame) && !Player.quit; i++)
                {
                    Player.Frame(Frame);
                    // Sleeps until frame i is due on the stopwatch, and frames that fall behind
                    // sleep 0 and catch up. For example, frame 3 is due at 100 ms, so a clock at
                    // 70 ms sleeps 30 ms.
                    Thread.Sleep(Math.Max(0, (int)(i * Frame * 1000 - clock.ElapsedMilliseconds)));
                }
                return true;
            case "touch" when _words.Length == 3 && Number(_words[1], out x) && Number(_words[2], out y):
                Input.SetTouch(new Vector2(x, y));
                return true;
            case "lift" when _words.Length == 1:
                Input.SetTouch(null);
                Input.SetKey(KeyCode.Escape, false);
                return true;
            case "back" when _words.Length == 1:
                Input.SetKey(KeyCode.Escape, true);
                return true;
            // && binds tighter than ||, so three words always pass, and four pass only if the last
            // one parses as an int.
            case "send" when _words.Length == 3 || _words.Length == 4 && int.TryParse(_words[3], out value):
                // Only an active object can receive; when several share the name, the one created
                // first is used.
                GameObject go = Player.objects.Find(g => g.name == _words[1] && g.activeInHierarchy);
                if (go == null)
                    Console.WriteLine("no active object " + _words[1]);
                else if (_words.Length == 3)
                    go.SendMessage(_words[2]);
                else
                    go.SendMessage(_words[2], value);
                return true;
            case "show" when _words.Length == 1:
                foreach (GameObject g in Player.objects.Where(g => g.activeInHierarchy))
                    Console.WriteLine(Describe(g));
                return true;
        }
        return false;
    }

    static string Describe(GameObject _go)
    {
        Transform t = _go.transform;
        string line = _go.name + " position " + t.position + " scale " + t.localScale + " rotation " + t.eulerAngles;
        tk2dSprite sprite = _go.GetComponent<tk2dSprite>();
        if (sprite != null)
            line += " sprite \"" + sprite.spriteName + "\" " + sprite.scale + " " + sprite.color;
        TextMesh text = _go.GetComponent<TextMesh>();
        if (text != null)
            line += " text \"" + text.text + "\" size " + text.fontSize;
        Light light = _go.GetComponent<Light>();
        if (light != null)
            line += " light " + light.intensity.ToString(CultureInfo.InvariantCulture);
        return line;
    }
}
