// The engine's part for one board, as the example plays it: the scene that Unity would load, the
// call to Start, and each typed click handed to the method its button is wired to.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Scene {
    public MonoBehaviour board;
    public GPG_Manager gpg;
    string switchPlayer;

    // The board script's fields, under its own names: Unity sets them from the scene by name.
    public Button[] TicTacToeButton;
    public int[] markedSpace;
    public GameObject[] turnIcons, winningLine;
    public Sprite[] playIcon = { new Sprite { name = "X" }, new Sprite { name = "O" } };
    public GameObject winnerPanel = Hidden(), chooseSide = new GameObject();
    public Text winnerText = NewText(""), XPlayerScoresText = NewText("0"), OPlayerScoresText = NewText("0");
    public Button XplayerButton = NewButton(), OplayerButton = NewButton();

    /// <summary>
    /// Loads the board of the size given ("3", "4" or "6") and starts it; null for another size.
    /// </summary>
    public static Scene Load(string size) {
        switch (size) {
            case "3": return Load<GameControler>(3, 8, "switchPlayer");
            case "4": return Load<GameControler4X4>(4, 10, "switchPlayer");
            case "6": return Load<GameControler6x6>(6, 54, "SwitchPlayer");
            default: return null;
        }
    }

    static Scene Load<T>(int side, int lines, string switchPlayer) where T : MonoBehaviour, new() {
        var scene = new Scene {
            board = new GameObject().AddComponent<T>(),
            gpg = new GameObject().AddComponent<GPG_Manager>(),
            switchPlayer = switchPlayer,
            TicTacToeButton = Enumerable.Range(0, side * side).Select(i => NewButton()).ToArray(),
            markedSpace = new int[side * side],
            turnIcons = new[] { new GameObject(), new GameObject() },
            winningLine = Enumerable.Range(0, lines).Select(i => Hidden()).ToArray()
        };
        foreach (FieldInfo field in typeof(Scene).GetFields()) {
            typeof(T).GetField(field.Name)?.SetValue(scene.board, field.GetValue(scene));
        }
        scene.gpg.BtnGPG = NewButton();
        scene.gpg.BtnGPG.interactable = false;

        Call(scene.board, "Start");
        Call(scene.gpg, "Start");
        return scene;
    }

    /// <summary>
    /// One typed click, then the frames that let its coroutines finish. False for a word it doesn't
    /// know or a cell off the board.
    /// </summary>
    public bool Click(string word) {
        if (word == "x" || word == "o") {
            Press(word == "x" ? XplayerButton : OplayerButton, board, switchPlayer, word == "x" ? 0 : 1);
        } else if (word == "rematch") {
            Call(board, "Rematch");
        } else if (word == "leaderboard") {
            Press(gpg.BtnGPG, gpg, "GC_ReportHighScore");
        } else if (int.TryParse(word, out int cell) && cell >= 0 && cell < TicTacToeButton.Length) {
            if (TicTacToeButton[cell].image.raycastTarget) {
                Press(TicTacToeButton[cell], board, "ButtonXO", cell);
            }
        } else {
            return false;
        }
        MonoBehaviour.RunCoroutines();
        return true;
    }

    public string Words => "x, o, a cell number from 0 to " + (TicTacToeButton.Length - 1) + ", rematch, leaderboard";

    public string Screen() {
        var screen = new StringBuilder();
        int side = (int)Math.Sqrt(TicTacToeButton.Length);
        for (int i = 0; i < TicTacToeButton.Length; i++) {
            Sprite sprite = TicTacToeButton[i].image.sprite;
            screen.Append(sprite == null ? "." : sprite.name).Append((i + 1) % side == 0 ? "\n" : " ");
        }
        string turn = string.Join(" ", new[] { "X", "O" }.Where((icon, i) => turnIcons[i].activeSelf));
        string lit = string.Join(" ", Enumerable.Range(0, winningLine.Length).Where(i => winningLine[i].activeSelf));
        screen.AppendLine("Turn icon: " + (turn == "" ? "none" : turn) + " | side picker: " + Shown(chooseSide)
            + " | winner panel: " + Shown(winnerPanel) + " | winner text: " + winnerText.text);
        screen.AppendLine("Lit lines: " + (lit == "" ? "none" : lit) + " | score X " + XPlayerScoresText.text
            + ", O " + OPlayerScoresText.text + " | leaderboard button: " + (gpg.BtnGPG.interactable ? "on" : "off"));
        return screen.ToString();
    }

    static string Shown(GameObject gameObject) {
        return gameObject.activeSelf ? "shown" : "hidden";
    }

    // As in Unity, a click reaches its method only while the button is interactable.
    static void Press(Button button, MonoBehaviour script, string method, params object[] arguments) {
        if (button.interactable) {
            Call(script, method, arguments);
        }
    }

    static void Call(MonoBehaviour script, string method, params object[] arguments) {
        script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Invoke(script, arguments);
    }

    static Button NewButton() {
        var gameObject = new GameObject();
        gameObject.AddComponent<Image>();
        return gameObject.AddComponent<Button>();
    }

    static Text NewText(string text) {
        Text component = new GameObject().AddComponent<Text>();
        component.text = text;
        return component;
    }

    static GameObject Hidden() {
        var gameObject = new GameObject();
        gameObject.SetActive(false);
        return gameObject;
    }
}
