/*
 * Handles one track each frame. It finds the note closest to the current DSP time, moves the
 * camera and the score marker toward that note, and reports sounding notes that pass unpressed as
 * Skipped. It grades button presses by their timing offset. The notesPressed set links miss
 * detection and grading: once a note is graded, it is never reported as skipped and any later
 * press on it scores Bad.
 */
using UnityEngine;
using System.Collections.Generic;
using Nortetec;
using Rythm;

public class NotesProcessor2
{
  public Notes1 notes = null;
  public NoteDrawer renderer;
  public ScoreNotifier scoreNotifier = null;
  public Nortetec.Controller.InputProcess input = null;
  public Nortetec.Controller.InputProcess.ButtonType button;
  public GameObject scorePositioner = null;
  public LiveSoundPlayer livePlayer = null;
  public float cameraSmooth = 1.5f;
  public HashSet<int> notesPressed = new HashSet<int>();
  private int prevClosestNote = 0;
  public void UpdateProcessor(bool highLightNotes)
  {
    if (highLightNotes)
    {
      HighLightNote();
    }

    ProcessInput2();
    notes.UpdateNotes();
  }

  void HighLightNote()
  {
    renderer.HighLightCurrent(notes.mplayer.GetCurrentIndex());
  }

  void ProcessInput2()
  {

    int closestNoteIndex = 0;
    var diff = (float)(notes.mplayer.CalculateDiff(AudioSettings.dspTime, out closestNoteIndex));
    // A negative closest index is clamped to 0 so that notesList can be indexed.
    closestNoteIndex = Mathf.Max(0, closestNoteIndex);

    Vector3 targetPosition = GetPositionForDiff(closestNoteIndex, diff);
    
    AdjustCamera(targetPosition);

    if (scorePositioner != null)
    {
      scorePositioner.transform.position = targetPosition;
    }

    CheckMissedNote(closestNoteIndex);

    if (input.ButtonDown(button))
    {
      if (livePlayer != null) {
        livePlayer.Play();
      }
      scoreNotifier.CreateScoreAt(targetPosition, GetScoreForDiff(closestNoteIndex, diff));
    }
  }

  private Vector3 GetPositionForDiff(int closestNoteIndex, float diff)
  {
    return renderer.notesList[closestNoteIndex].transform.position;
  }

  private void CheckMissedNote(int closestNoteIndex)
  {
    // The check runs only when the closest note changes. The note just left behind counts as
    // Skipped if it has sound and was never pressed.
    if (prevClosestNote != closestNoteIndex)
    {
      if (!notesPressed.Contains(prevClosestNote) && notes.GetNoteHasSound(prevClosestNote))
      {
        Vector3 target = renderer.notesList[prevClosestNote].transform.position;
        scoreNotifier.CreateScoreAt(target, ScoreType.Skipped);
      }
      prevClosestNote = closestNoteIndex;
    }
  }

  private ScoreType GetScoreForDiff(int closestNoteIndex, float diff)
  {
    ScoreType score = ScoreType.Excellent;
    // The grade comes from the absolute offset: for example, -0.1 falls under 0.15 and is Good,
    // and 0.3 is Bad.
    if (notes.GetNoteHasSound(closestNoteIndex))
    {
      if (notesPressed.Contains(closestNoteIndex))
      {
        score = ScoreType.Bad;
      }
      else if (Mathf.Abs(diff) < 0.05f)
      {
        score = ScoreType.Excellent;
      }
      else if (Mathf.Abs(diff) < 0.15f)
      {
        score = ScoreType.Good;
      }
      else if (Mathf.Abs(diff) < 0.25f)
      {
        score = ScoreType.Poor;
      }
      else
      {
        score = ScoreType.Bad;
      }
    }
    else
    {//pressed in a rest
      score = ScoreType.Bad;
    }
    // The index is recorded whatever the grade, including presses on rests.
    notesPressed.Add(closestNoteIndex);
    return score;
  }

  private void AdjustCamera(Vector3 target)
  {
    var camPos = Camera.main.transform.position;
    var prevX = camPos.x;
    // The camera only moves right, toward one unit past the target. Each frame it covers
    // cameraSmooth × deltaTime of the gap, about 2.4% at 1.5 and 60 fps.
    var destX = target.x + 1;
    if (destX > prevX)
    {
      camPos.x = Mathf.Lerp(prevX, destX, cameraSmooth * Time.deltaTime);
      Camera.main.transform.position = camPos;
    }
  }

}
