/*
 * Runs a two-player 3x3 tic-tac-toe round on UI buttons and keeps each side's win count across
 * rematches. switchPlayer picks who starts. ButtonXO records each click, checks for a win or draw
 * and passes the turn. Rematch clears the board and asks for a side again. ChangeTurn is shared by
 * all methods: 0 is X and 1 is O.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameControler : MonoBehaviour {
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
            // -100 marks an empty cell, so a line holding any empty cell sums to at most -96 and
            // can never equal a winning total.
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
    /// Needs nine entries in the same order as TicTacToeButton; each holds -100 for empty, 1 for X
    /// or 2 for O.
    /// </summary>
    public int[] markedSpace;
    public Text winnerText;
    /// <summary>
    /// Indexed in WinnerCheck's line order: three rows, three columns, then the two diagonals, so
    /// it needs eight entries.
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
        // Locking the side buttons on the first move keeps the starting side fixed for the whole
        // round.
        XplayerButton.interactable = false;
        OplayerButton.interactable = false;
        TicTacToeButton[WichNumber].image.sprite = playIcon[ChangeTurn];
        TicTacToeButton[WichNumber].interactable = false;
        markedSpace[WichNumber] = ChangeTurn + 1;
        turnCount++;

        // A win needs three marks from one side, which first becomes possible on the fifth move.
        if (turnCount > 4) {
            // Runs before ChangeTurn flips, so it tests the side that just moved.
            bool isWinner = WinnerCheck();
            // Nine moves with no winning line fill the board, which gives a draw.
            if (turnCount == 9 && !isWinner) {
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
        int line1 = markedSpace[0] + markedSpace[1] + markedSpace[2];
        int line2 = markedSpace[3] + markedSpace[4] + markedSpace[5];
        int line3 = markedSpace[6] + markedSpace[7] + markedSpace[8];
        int line4 = markedSpace[0] + markedSpace[3] + markedSpace[6];
        int line5 = markedSpace[1] + markedSpace[4] + markedSpace[7];
        int line6 = markedSpace[2] + markedSpace[5] + markedSpace[8];
        int line7 = markedSpace[0] + markedSpace[4] + markedSpace[8];
        int line8 = markedSpace[2] + markedSpace[4] + markedSpace[6];

        var lines = new[] {
            line1, line2, line3, line4, line5, line6, line7, line8
        };

        for (int i = 0; i < lines.Length; i++) {
            // X's marks sum to 3 and O's to 6, while mixed full lines give 4 or 5, so only three
            // marks from one side match.
            if (lines[i] == 3 * (ChangeTurn + 1)) {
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

        // ChangeTurn has already flipped by the time this delayed code runs, so 1 here means X
        // made the winning move.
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
