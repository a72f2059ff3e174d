/*
 * Runs a two-player 4x4 tic-tac-toe round on UI buttons and keeps each side's win count across
 * rematches; it mirrors the 3x3 controller except for board size and win lines. switchPlayer sets
 * who starts. ButtonXO records each click, checks for a win or draw and passes the turn. Rematch
 * resets the board. ChangeTurn is shared by all methods: 0 is X and 1 is O.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameControler4X4 : MonoBehaviour {
    // Start is called before the first frame update
    private void Start() {
        GameSetup();
    }

    /// <summary>
    /// Ends with both turn icons hidden and ChangeTurn at 0, and they stay that way until
    /// switchPlayer picks a side.
    /// </summary>
    private void GameSetup() {
        //Playermove
        ChangeTurn = 0;
        turnCount = 0;
        turnIcons[0].SetActive(true); //x
        turnIcons[1].SetActive(false); //o

        for (int i = 0; i < TicTacToeButton.Length; i++) {
            TicTacToeButton[i].interactable = true; // button dipencet sekali doing
            TicTacToeButton[i].GetComponent<Image>().sprite = null;
        }

        for (int i = 0; i < markedSpace.Length; i++) {
            // -100 marks an empty cell, so a four-cell line holding one sums to at most -94, far
            // from any winning total.
            markedSpace[i] = -100;
        }

        turnIcons[0].SetActive(false);
        turnIcons[1].SetActive(false);
    }

    //StartInvoke
    public int ChangeTurn, turnCount;
    public GameObject[] turnIcons;
    public Sprite[] playIcon;
    public Button[] TicTacToeButton;
    /// <summary>
    /// Needs sixteen entries in the same order as TicTacToeButton; each holds -100 for empty, 1 for
    /// X or 2 for O.
    /// </summary>
    public int[] markedSpace;
    public Text winnerText;
    /// <summary>
    /// Indexed in WinnerCheck's order: four rows, four columns, then the two diagonals, so ten
    /// entries are needed.
    /// </summary>
    public GameObject[] winningLine;
    public GameObject winnerPanel;

    public int xPlayerScores, oPlayerScores;
    public Text XPlayerScoresText, OPlayerScoresText;

    public Button XplayerButton;
    public Button OplayerButton;
    public GameObject chooseSide;
    //End InVoke

    public void ButtonXO(int WichNumber) {
        // Locking the side buttons on the first move keeps the starting side fixed for the round.
        XplayerButton.interactable = false;
        OplayerButton.interactable = false;
        TicTacToeButton[WichNumber].image.sprite = playIcon[ChangeTurn];
        TicTacToeButton[WichNumber].interactable = false;
        markedSpace[WichNumber] = ChangeTurn + 1;
        turnCount++;

        // Checks start on the sixth move, while a line of four from one side first becomes
        // possible on the seventh.
        if (turnCount > 5) {
            // Runs before ChangeTurn flips, so it tests the side that just moved.
            bool isWinner = WinnerCheck();
            // Sixteen moves with no winning line fill the board, which gives a draw.
            if (turnCount == 16 && !isWinner) {
                Draw();
            }
        }

        if (ChangeTurn == 0) {
            ChangeTurn = 1;
            turnIcons[0].SetActive(false);
            turnIcons[1].SetActive(true);
        } else {
            ChangeTurn = 0;
            turnIcons[0].SetActive(true);
            turnIcons[1].SetActive(false);
        }
    }

    bool WinnerCheck() {
        int line1 = markedSpace[0] + markedSpace[1] + markedSpace[2] + markedSpace[3];
        int line2 = markedSpace[4] + markedSpace[5] + markedSpace[6] + markedSpace[7];
        int line3 = markedSpace[8] + markedSpace[9] + markedSpace[10] + markedSpace[11];
        int line4 = markedSpace[12] + markedSpace[13] + markedSpace[14] + markedSpace[15];
        int line5 = markedSpace[0] + markedSpace[4] + markedSpace[8] + markedSpace[12];
        int line6 = markedSpace[1] + markedSpace[5] + markedSpace[9] + markedSpace[13];
        int line7 = markedSpace[2] + markedSpace[6] + markedSpace[10] + markedSpace[14];
        int line8 = markedSpace[3] + markedSpace[7] + markedSpace[11] + markedSpace[15];
        int line9 = markedSpace[0] + markedSpace[5] + markedSpace[10] + markedSpace[15];
        int line10 = markedSpace[3] + markedSpace[6] + markedSpace[9] + markedSpace[12];

        var lines = new[] {
            line1, line2, line3, line4, line5, line6, line7, line8, line9, line10
        };

        for (int i = 0; i < lines.Length; i++) {
            // X's four marks sum to 4 and O's to 8, while mixed full lines give 5, 6 or 7, so only
            // four marks from one side match.
            if (lines[i] == 4 * (ChangeTurn + 1)) {
                WinnerDisplay(i);
                return true;
            }
        }

        return false;
    }

    void WinnerDisplay(int indexIn) {
        winningLine[indexIn].SetActive(true);

        // No cell takes a click after a win; GameSetup enables them again on a rematch.
        for (int i = 0; i < TicTacToeButton.Length; i++) {
            TicTacToeButton[i].interactable = false;
        }

        StartCoroutine(WinnDelay());
    }

    private IEnumerator WinnDelay() {
        yield return new WaitForSeconds(0.5f);
        winnerPanel.gameObject.SetActive(true);

        // ChangeTurn flipped in ButtonXO before this delayed code runs, so 1 here means X placed
        // the winning mark.
        if (ChangeTurn == 1) {
            xPlayerScores++;
            XPlayerScoresText.text = xPlayerScores.ToString();
            winnerText.text = "Player X Wins!";
        } else if (ChangeTurn == 0) {
            oPlayerScores++;
            OPlayerScoresText.text = oPlayerScores.ToString();
            winnerText.text = "Player O Wins!";
        }
    }

    public void Rematch() {
        GameSetup();

        for (int i = 0; i < winningLine.Length; i++) {
            winningLine[i].SetActive(false);
        }

        winnerPanel.SetActive(false);
        XplayerButton.interactable = true;
        OplayerButton.interactable = true;
        chooseSide.gameObject.SetActive(true);
    }

    /// <summary>
    /// Any value other than 0 or 1 changes nothing and leaves the side chooser open.
    /// </summary>
    public void switchPlayer(int wichPlayer) {
        if (wichPlayer == 0) {
            ChangeTurn = 0;
            turnIcons[0].SetActive(true);
            turnIcons[1].SetActive(false);
            chooseSide.gameObject.SetActive(false);
        } else if (wichPlayer == 1) {
            ChangeTurn = 1;
            turnIcons[0].SetActive(false);
            turnIcons[1].SetActive(true);
            chooseSide.gameObject.SetActive(false);
        }
    }

    void Draw() {
        winnerPanel.SetActive(true);
        winnerText.text = "Draw";
    }
}
