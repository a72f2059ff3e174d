/*
 * Runs a two-player four-in-a-row game on a 6x6 grid of UI buttons. Each cell press goes through
 * ButtonXO, which records the mark in markedSpace, asks WinnerCheck about the mover's lines once
 * enough moves exist, and then passes the turn. A win blocks further clicks, shows the matching
 * line and, after a short delay, updates the score and the result panel. Rematch and Start both
 * run GameSetup to clear the board, and SwitchPlayer sets who moves first; scores are kept across
 * rematches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class GameControler6x6 : MonoBehaviour
{
    /// <summary>
    /// Index of the side to move, 0 or 1; it selects the sprite in playIcon and the visible icon in
    /// turnIcons.
    /// </summary>
    public int ChangeTurn;
    public int turnCount;
    public GameObject[] turnIcons;
    public Sprite[] playIcon;
    public Button[] TicTacToeButton;
    /// <summary>
    /// One entry per cell: -100 when empty, otherwise ChangeTurn + 1 (1 or 2) for the side that
    /// marked it.
    /// </summary>
    public int[] markedSpace;
    public Text winnerText;
    /// <summary>
    /// Indexed by the window position in WinnerCheck's WinningLines array, so both must list the
    /// lines in the same order.
    /// </summary>
    public GameObject[] winningLine;
    public GameObject winnerPanel;

    public int xPlayerScores, oPlayerScores;
    public Text XPlayerScoresText, OPlayerScoresText;

    public Button XplayerButton, OplayerButton;
    public GameObject chooseSide;

    // Start is called before the first frame update
    void Start()
    {
        GameSetup();
    }

    void GameSetup()
    {
        ChangeTurn = 0;
        turnCount = 0;
        turnIcons[0].SetActive(false);
        turnIcons[1].SetActive(false);

        for (int i = 0; i < TicTacToeButton.Length; i++)
        {
            TicTacToeButton[i].interactable = true;
            TicTacToeButton[i].GetComponent<Image>().sprite = null;
        }

        for (int i = 0; i < markedSpace.Length; i++)
        {
            // -100 makes any window holding an empty cell sum far below 4, so it can never match a
            // win value. For example, three cells of 2 plus one empty cell give -94.
            markedSpace[i] = -100;
        }

    }

    public void ButtonXO(int WichNumber)
    {
        {
            // Once a move is made, the side choice is locked until Rematch re-enables it.
            XplayerButton.interactable = false;
            OplayerButton.interactable = false;

            TicTacToeButton[WichNumber].image.sprite = playIcon[ChangeTurn];
            TicTacToeButton[WichNumber].interactable = false;


            // The mark is stored as 1 or 2 rather than 0 or 1, so a window of four equal marks
            // sums to a value unique to that side.
            markedSpace[WichNumber] = (ChangeTurn + 1);
            turnCount++;

            // No side can hold four cells before the seventh move, so the first five moves skip
            // the check.
            if (turnCount > 5)
            {
                bool Winn = WinnerCheck();
                // The draw test only runs after WinnerCheck, so a win on the last free cell is not
                // also reported as a draw.
                if (turnCount == 36 && !Winn)
                {
                    Draw();
                }
            }

            // The turn passes even after a win. WinnDelay runs later and reads this flipped value.
            if (ChangeTurn == 0)
            {
                ChangeTurn = 1;
                turnIcons[0].SetActive(false);
                turnIcons[1].SetActive(true);
            }
            else
            {
                ChangeTurn = 0;
                turnIcons[0].SetActive(true);
                turnIcons[1].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Sums 54 fixed windows of four cells: A to R along rows, S to AJ down columns, and the rest
    /// along diagonals. Each window is checked only for the side that just moved, so ChangeTurn
    /// must not change before this is called.
    /// </summary>
    bool WinnerCheck()
    {
        int A = markedSpace[0] + markedSpace[1] + markedSpace[2] + markedSpace[3];
        int B = markedSpace[1] + markedSpace[2] + markedSpace[3] + markedSpace[4];
        int C = markedSpace[2] + markedSpace[3] + markedSpace[4] + markedSpace[5];
        int D = markedSpace[6] + markedSpace[7] + markedSpace[8] + markedSpace[9];
        int E = markedSpace[7] + markedSpace[8] + markedSpace[9] + markedSpace[10];
        int F = markedSpace[8] + markedSpace[9] + markedSpace[10] + markedSpace[11];
        int G = markedSpace[12] + markedSpace[13] + markedSpace[14] + markedSpace[15];
        int H = markedSpace[13] + markedSpace[14] + markedSpace[15] + markedSpace[16];
        int I = markedSpace[14] + markedSpace[15] + markedSpace[16] + markedSpace[17];
        int J = markedSpace[18] + markedSpace[19] + markedSpace[20] + markedSpace[21];
        int K = markedSpace[19] + markedSpace[20] + markedSpace[21] + markedSpace[22];
        int L = markedSpace[20] + markedSpace[21] + markedSpace[22] + markedSpace[23];
        int M = markedSpace[24] + markedSpace[25] + markedSpace[26] + markedSpace[27];
        int N= markedSpace[25] + markedSpace[26] + markedSpace[27] + markedSpace[28];
        int O = markedSpace[26] + markedSpace[27] + markedSpace[28] + markedSpace[29];
        int P = markedSpace[30] + markedSpace[31] + markedSpace[32] + markedSpace[33];
        int Q = markedSpace[31] + markedSpace[32] + markedSpace[33] + markedSpace[34];
        int R = markedSpace[32] + markedSpace[33] + markedSpace[34] + markedSpace[35];
        int S = markedSpace[0] + markedSpace[6] + markedSpace[12] + markedSpace[18];
        int T = markedSpace[6] + markedSpace[12] + markedSpace[18] + markedSpace[24];
        int U = markedSpace[12] + markedSpace[18] + markedSpace[24] + markedSpace[30];
        int V = markedSpace[1] + markedSpace[7] + markedSpace[13] + markedSpace[19];
        int W = markedSpace[7] + markedSpace[13] + markedSpace[19] + markedSpace[25];
        int X = markedSpace[13] + markedSpace[19] + markedSpace[25] + markedSpace[31];
        int Y = markedSpace[2] + markedSpace[8] + markedSpace[14] + markedSpace[20];
        int Z = markedSpace[8] + markedSpace[14] + markedSpace[20] + markedSpace[26];
        int AA = markedSpace[14] + markedSpace[20] + markedSpace[26] + markedSpace[32];
        int AB = markedSpace[3] + markedSpace[9] + markedSpace[15] + markedSpace[21];
        int AC = markedSpace[9] + markedSpace[15] + markedSpace[21] + markedSpace[27];
        int AD = markedSpace[15] + markedSpace[21] + markedSpace[27] + markedSpace[33];
        int AE = markedSpace[4] + markedSpace[10] + markedSpace[16] + markedSpace[22];
        int AF = markedSpace[10] + markedSpace[16] + markedSpace[22] + markedSpace[28];
        int AG = markedSpace[16] + markedSpace[22] + markedSpace[28] + markedSpace[34];
        int AH = markedSpace[5] + markedSpace[11] + markedSpace[17] + markedSpace[23];
        int AI = markedSpace[11] + markedSpace[17] + markedSpace[23] + markedSpace[29];
        int AJ = markedSpace[17] + markedSpace[23] + markedSpace[29] + markedSpace[35];
        int AK = markedSpace[12] + markedSpace[19] + markedSpace[26] + markedSpace[33];
        int AL = markedSpace[6] + markedSpace[13] + markedSpace[20] + markedSpace[27];
        int AM = markedSpace[13] + markedSpace[20] + markedSpace[27] + markedSpace[34];
        int AN= markedSpace[0] + markedSpace[7] + markedSpace[14] + markedSpace[21];
        int AO = markedSpace[7] + markedSpace[14] + markedSpace[21] + markedSpace[28];
        int AP = markedSpace[14] + markedSpace[21] + markedSpace[28] + markedSpace[35];
        int AQ = markedSpace[1] + markedSpace[8] + markedSpace[15] + markedSpace[22];
        int AR = markedSpace[8] + markedSpace[15] + markedSpace[22] + markedSpace[29];
        int AS = markedSpace[2] + markedSpace[9] + markedSpace[16] + markedSpace[23];
        int AT = markedSpace[3] + markedSpace[8] + markedSpace[13] + markedSpace[18];
        int AU = markedSpace[4] + markedSpace[9] + markedSpace[14] + markedSpace[19];
        int AV = markedSpace[9] + markedSpace[14] + markedSpace[19] + markedSpace[24];
        int AW = markedSpace[5] + markedSpace[10] + markedSpace[15] + markedSpace[20];
        int AX = markedSpace[10] + markedSpace[15] + markedSpace[20] + markedSpace[25];
        int AY = markedSpace[15] + markedSpace[20] + markedSpace[25] + markedSpace[30];
        int AZ = markedSpace[11] + markedSpace[16] + markedSpace[21] + markedSpace[26];
        int BA = markedSpace[16] + markedSpace[21] + markedSpace[26] + markedSpace[31];
        int BB = markedSpace[17] + markedSpace[22] + markedSpace[27] + markedSpace[32];

        int[] WinningLines = { A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, AA, AB, AC, AD, AE, AF, AG, AH, AI, AJ, AK, AL, AM, AN, AO, AP, AQ, AR, AS, AT, AU, AV, AW, AX, AY, AZ, BA, BB };

        for (int i = 0; i < WinningLines.Length; i++)
        {
            // Four marks of 1 sum to 4, and four marks of 2 sum to 8. With each cell being 1 or 2,
            // a full window ranges from 4 to 8 and hits these totals only when all four marks are
            // equal. For example, 1+1+2+1 = 5 matches neither.
            if (WinningLines[i] == 4 * (ChangeTurn + 1))
            {
                // Only the first matching window in array order is shown, even if the move
                // completes several.
                WinnerDisplay(i);
                return true;
            }
        }

        return false;
    }

    void WinnerDisplay(int indexIn)
    {

        for (int i = 0; i < TicTacToeButton.Length; i++)
        {
            // Turning off raycast targets stops every cell from receiving clicks while the result
            // is shown.
            TicTacToeButton[i].GetComponent<Image>().raycastTarget = false;
        }

        winningLine[indexIn].SetActive(true);
        StartCoroutine(WinnDelay());
    }

    IEnumerator WinnDelay()
    {
        // The delay leaves the winning line visible before the panel covers the board.
        yield return new WaitForSeconds(0.5f);
        winnerPanel.gameObject.SetActive(true);

        // ButtonXO has already flipped ChangeTurn by now, so ChangeTurn == 1 means the side at
        // index 0 made the winning move.
        if (ChangeTurn == 1)
        {
            xPlayerScores++;
            XPlayerScoresText.text = xPlayerScores.ToString();

            winnerText.text = "Player X Wins!";
        }
        else if (ChangeTurn == 0)
        {
            oPlayerScores++;
            OPlayerScoresText.text = oPlayerScores.ToString(); ;

            winnerText.text = "Player O Wins!";
        }
    }

    /// <summary>
    /// Resets the board through GameSetup, then undoes what a finished game changed: line markers,
    /// the panel, the locked side buttons and the disabled raycasts. The score fields are not
    /// touched.
    /// </summary>
    public void Rematch()
    {
        GameSetup();
        for (int i = 0; i < winningLine.Length; i++)
        {
            winningLine[i].SetActive(false);
        }
        winnerPanel.SetActive(false);

        XplayerButton.interactable = true;
        OplayerButton.interactable = true;
        chooseSide.gameObject.SetActive(true);

        for (int i = 0; i < TicTacToeButton.Length; i++)
        {
            TicTacToeButton[i].GetComponent<Image>().raycastTarget = true;
        }
    }

    /// <summary>
    /// Sets which side moves first and hides the chooser. Values other than 0 and 1 leave
    /// everything unchanged.
    /// </summary>
    public void SwitchPlayer(int Player)
    {
        if (Player == 0)
        {
            ChangeTurn = 0;
            turnIcons[0].SetActive(true);
            turnIcons[1].SetActive(false);
            chooseSide.gameObject.SetActive(false);
        }
        else if (Player == 1)
        {
            ChangeTurn = 1;
            turnIcons[0].SetActive(false);
            turnIcons[1].SetActive(true);
            chooseSide.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Called only from ButtonXO once all 36 cells are filled without a win.
    /// </summary>
    void Draw()
    {
        winnerPanel.SetActive(true);
        winnerText.text = "Draw";
    }
}
