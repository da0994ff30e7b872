/*
 * Runs one play session from loading to scoring. Start reads the level data through LevelManager
 * and builds one NotesProcessor2 per symbol track, each with its own notes instance, drawer,
 * colour and button. A coroutine then waits until every drawer reports finished before
 * StartPlaying schedules the metronome and notes on the audio DSP clock. Each frame, Update
 * advances the metronome and counts down on its ticks, and it hands the frame to the processors
 * only once the countdown reaches zero. When the metronome ends, the level ends three seconds
 * later, and Escape ends it at any time with the current score.
 */
using UnityEngine;
using Nortetec;

using System.Collections;
using System.Diagnostics;
using System.Collections.Generic;

using Nortetec.Controller;

using Rythm;
public class GameController1 : MonoBehaviour
{
  public const bool DEBUG = false;
  public JoystickController controllerPrefab;
  public GameObject metronomeSprite;
  public FileNotesReader reader = new FileNotesReader();
  public Notes1[] notesPrefab;
  private int notesPrefabIndex = 0;
  public NoteDrawer renderNotes;
  public GameObject scorePositioner = null;
  public Color[] colors;
  private List<NotesProcessor2> notesProcessor = new List<NotesProcessor2>();
  public ScoreNotifier scoreNotifier = null;
  public UILabel countdownLabel;
  private InputProcess input = null;
  private bool didStart = false;
  public LiveSoundPlayer[] liveSoundPlayer;
  public LiveSoundPlayer liveMetronome;

  // Metronome
  public MetronomePlayer metronome = null;

  public TestGUIEvents testGUI = null;
  //may be null

  //count down
  Stopwatch timer = new Stopwatch();
  int Countdown = 4;
  private bool metronomeStarted = false;

  private int[] prevClosestNote = new int[10];

  void Start()
  {
    reader.LoadWithData(LevelManager.GetLevelData());
    var symbols = reader.GetSymbols();
    input = InputProcess.getInputProcess<RythmInputController, KeyInputProcess> (controllerPrefab);
    input.enable();

    var rthmController = input as RythmInputController;
    // With a single track only buttons[0] (Right) is used, so the on-screen left button is hidden.
    if(rthmController != null && symbols.Length <= 1) {
      rthmController.leftButton.gameObject.SetActive(false);
    }

    Vector3 notespos = renderNotes.transform.position;

    // Button choice follows the track index: track 0 plays with Right and track 1 with Left.
    var buttons = new InputProcess.ButtonType[] { InputProcess.ButtonType.Right, InputProcess.ButtonType.Left };
		for (int i = 0; i < symbols.Length; i ++)
    {
      
      NotesProcessor2 np = new NotesProcessor2();
      np.button = buttons[i];
      np.scoreNotifier = scoreNotifier;
      np.scorePositioner = scorePositioner;
      np.input = input;
			np.notes = Instantiate (notesPrefab [notesPrefabIndex]) as Notes1;
			// This cycles through the prefabs, so with three prefabs the tracks get indexes 0, 1,
			// 2, 0 and so on.
			notesPrefabIndex = (notesPrefabIndex + 1) % notesPrefab.Length;
			np.notes.Load (symbols[i]);
			np.renderer = Instantiate (renderNotes, notespos, Quaternion.identity) as NoteDrawer;
			np.renderer.highlightColor = colors [i % colors.Length];
			np.renderer.DrawNotes (symbols[i], symbols);
			RhythmSettings.AudioMode audioMode = RhythmSettings.GetAudioMode ();
			if (audioMode == RhythmSettings.AudioMode.Live || audioMode == RhythmSettings.AudioMode.LivePlayback) {
				// In the live audio modes each track gets the live player with its own index,
				// which is activated and then triggered on each press.
				liveSoundPlayer [i].gameObject.SetActive (true);
				np.livePlayer = liveSoundPlayer [i];
			} 
			notesProcessor.Add (np);
			// Each later track is drawn 1.1 units below the previous one.
			notespos.y -= 1.1f;
    }

    Camera.main.orthographicSize = 1.8f;
 
		StartCoroutine(StartWhenFinishDrawing());
  }

  public System.Collections.IEnumerator StartWhenFinishDrawing()
  {
    bool finishedDrawing = false;
    // The flag is recomputed every frame as the AND of all drawers' finished flags, so playing
    // waits for the slowest drawer.
    while (!finishedDrawing)
    {
      finishedDrawing = true;
      foreach (NotesProcessor2 n in notesProcessor)
      {
        finishedDrawing &= n.renderer.finished;
      }
      yield return null;
    }
		
    StartPlaying();
  }

  public int GetNumberOfBars() {
    var symbols = reader.GetSymbols();
    int longestSong = 0;
    foreach (Symbols s in symbols) {
			longestSong = Mathf.Max(longestSong, s.Bars);
    }
    // For tracks of 5 and 8 bars this returns 7, and MetronomePlayer.Play adds one extra measure
    // of ticks for the count-in.
    return longestSong - 1;
  }

  private int MeterNote() {
    var symbols = reader.GetSymbols();
    // The meter comes from the first track only, so at least one symbol track must exist.
    return (int) symbols[0].MeterNote;
  }

  private int MeterDuration() {
    var symbols = reader.GetSymbols();
    return symbols[0].MeterDuration;
  }

  public void StartPlaying () {
    countdownLabel.text = string.Empty;
    metronome.SetTempo(this.MeterNote(), this.MeterDuration());
    // This has to be read after SetTempo, which sets it; for 6/8 it becomes 2 rather than 6.
    Countdown = metronome.GetCountdown();
    metronome.SetBpm(LevelManager.currentBpm, 4);
    // The first tick is scheduled four seconds ahead on the DSP clock, the same clock that Update
    // and the processors poll.
    double absoluteTimeStart = AudioSettings.dspTime + 4;
    // The returned value is times[notes] from a list that starts at 0, so it is the length of one
    // measure measured from the start, not an absolute time.
    double absoluteTimeEnd = metronome.Play(absoluteTimeStart, this.GetNumberOfBars());
    foreach (NotesProcessor2 np in notesProcessor)
    {
      np.notes.SetBpm(LevelManager.currentBpm, 4);
      np.notes.PlayNotes(absoluteTimeStart, absoluteTimeEnd);
    }
    metronomeStarted = true;
  }

  private bool UpdateMetronome()
  {
    bool metronomeTick = metronome.UpdateMetronome();
    if (metronomeTick && metronomeSprite != null) {
      Vector3 localScale = metronomeSprite.transform.localScale;
      localScale.x = -localScale.x;
      metronomeSprite.transform.localScale = localScale;
    }
    return metronomeTick;
  }

  // Update is called once per frame
  void Update ()
  {
    if (Input.GetKeyUp (KeyCode.Escape)) {
      LevelManager.EndLevel(scoreNotifier.score);//exit
    }
    if (!metronomeStarted)
      return;

    if (UpdateMetronome())
    {
      // The label shows Countdown on each tick and then decrements it. With 4, the ticks show 4,
      // 3, 2, 1 and 0; at 0 the label is destroyed and Countdown becomes -1.
      if (Countdown >= 0) {
        countdownLabel.text = string.Empty + Countdown;
        if (Countdown == 0) {
          Destroy(countdownLabel);
        }
        Countdown --;
      }
    }
    // The processors start running once Countdown reaches 0, but highlighting waits until it drops
    // below 0 on the next tick.
    if (Countdown >= 1)
      return;
    // Once the metronome has finished, the level ends three seconds later.
    if (metronome.hasEnd()) {
      StartCoroutine (finishGame ());
    }
    foreach (NotesProcessor2 proc in notesProcessor)
    {
      proc.UpdateProcessor(Countdown < 0);
    }
  }

  System.Collections.IEnumerator finishGame() {
    yield return new WaitForSeconds (3);
    LevelManager.EndLevel(scoreNotifier.score);
  }
}
