/*
 * Adds gesture and audio navigation over the same board. The four basic finger gestures move a
 * focus cell, and every focus change speaks the piece and its 1-based coordinates. The
 * second-level gestures click the focused cell, open the quit prompt, read out the turn status or
 * repeat the last move. Focus uses the same x + y * MAP_X index as the click handlers, so
 * confirming by gesture goes through exactly the same rules as a pointer click.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class ChessLayer : GameBase
{
    /// <summary>
    /// Filled in Init; until then GetChessName and GetChessNameEn return null.
    /// </summary>
    Dictionary<byte, string> chessNameDict = new Dictionary<byte, string>();
    Dictionary<byte, string> chessNameDictEn = new Dictionary<byte, string>();

    public override void FingerLeft(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/left_select", false, null);
        // Movement stays within the row. At index 8, which is cell (0, 1), this plays the edge
        // sound instead of wrapping to index 7.
        if (curFocusIndex % MAP_X <= 0)
        {
            AudioManager.PlayAudio("Sound/System/edge", false, null);
        }
        else
        {
            curFocusIndex--;
        }
        SpeakCurFocus();
    }

    public override void FingerRight(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/right_select", false, null);
        if (curFocusIndex % MAP_X >= 7)
        {
            AudioManager.PlayAudio("Sound/System/edge", false, null);
        }
        else
        {
            curFocusIndex++;
        }
        SpeakCurFocus();
    }

    public override void FingerUp(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/right_select", false, null);
        // Up increases y by adding a whole row of 8; row 3, indices 24 to 31, is the top bound.
        if (curFocusIndex / MAP_X >= 3)
        {
            AudioManager.PlayAudio("Sound/System/edge", false, null);
        }
        else
        {
            curFocusIndex += MAP_X;
        }
        SpeakCurFocus();
    }

    public override void FingerDown(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/left_select", false, null);
        // Down subtracts a row of 8; row 0, indices 0 to 7, is the bottom bound.
        if (curFocusIndex / MAP_X <= 0)
        {
            AudioManager.PlayAudio("Sound/System/edge", false, null);
        }
        else
        {
            curFocusIndex -= MAP_X;
        }
        SpeakCurFocus();
    }

    private void SpeakCurFocus()
    {
        string info = null;

        int x = curFocusIndex % MAP_X;
        int y = curFocusIndex / MAP_X;
        // Face-down cells read as dark and empty cells as empty; any other value reads as its
        // piece name.
        byte chessV = _ChessMap[x, y];
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            if (chessV == 0)
            {
                info = "Dark";
            }
            else if (chessV == 255)
            {
                info = "Empty";
            }
            else
            {
                info = GetChessNameEn(chessV);
            }
            PlatformAdaptManage.GetInstance.PlayTextSound(info + " " + (x + 1) + ", " + (y + 1), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
        }
        else
        {
            if (chessV == 0)
            {
                info = "暗";
            }
            else if (chessV == 255)
            {
                info = "空";
            }
            else
            {
                info = GetChessName(chessV);
            }
            PlatformAdaptManage.GetInstance.PlayTextSound(info +(x + 1) + "，" + (y + 1), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
        }
    }

    public override void FingerUpII(int nFingerClick, int nID)
    {
        // Fires the focused cell's click handler, so the turn check and move rules in OnClickChess
        // apply unchanged.
        chessRoot.GetChild(curFocusIndex).GetComponent<EXUI>().onClick.Invoke();
    }

    public override void FingerDownII(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/back", false, null);
        transform.Find("Bg/CloseBtn").GetComponent<Button>().onClick.Invoke();
    }

    public override void FingerLeftII(int nFingerClick, int nID)
    {
        // The remaining seconds are read out only when no ChessAI exists, matching where the clock
        // actually runs.
        string zh = string.Format("{0}行动{1}，红方{2}，黑方{3}", (isRedRound ? "红方" : "黑方"), ChessAI.GetInstance == null ? "，剩余"  + curTime + "秒" : null, redPlayerName, blackPlayerName);
        string en = string.Format("{0} Turn{1}, Red {2}, Black {3}", (isRedRound ? "Red" : "Black"), ChessAI.GetInstance == null ? ", " + curTime + "s left" : null, redPlayerName, blackPlayerName);
        PlatformAdaptManage.GetInstance.PlayTextSound(UseEnglish ? en : zh, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
    }

    public override void FingerRightII(int nFingerClick, int nID)
    {
        // Repeats the summary built by OnMoveChess; before the first move both strings are empty.
        PlatformAdaptManage.GetInstance.PlayTextSound(UseEnglish ? lastActionInfoEn : lastActionInfo, PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
    }
}
