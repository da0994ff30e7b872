// The game scene, set up in code as the engine would load it (scenes are not written as files).
using Nortetec.Controller;
using UnityEngine;

public static class GameScene
{
  /// <summary>
  /// Builds every object the game scene uses on new GameObjects and hands them to one
  /// GameController1 through its fields, then returns it; Program calls this when the engine loop
  /// asks for the "game" scene.
  /// </summary>
  public static GameController1 Setup() {
    new GameObject("Main Camera").AddComponent<Camera>();
    GameController1 game = new GameObject("GameController").AddComponent<GameController1>();
    game.notesPrefab = new Notes1[] { new GameObject("notes").AddComponent<Notes1>() };
    NoteDrawer drawer = new GameObject("notes drawer").AddComponent<NoteDrawer>();
    drawer.notePrefab = new GameObject("note").AddComponent<TextMesh>();
    drawer.meterPrefab = new GameObject("meter").AddComponent<Meter>();
    drawer.meterPrefab.duration = new GameObject("meter top").AddComponent<TextMesh>();
    drawer.meterPrefab.note = new GameObject("meter bottom").AddComponent<TextMesh>();
    // NoteDrawer draws from its own position, so the first note sits at x = -2, y = 0.5 and each
    // later note one beat (beatWidth, 1 by default) further right.
    drawer.transform.position = new Vector3(-2, 0.5f, 0);
    game.renderNotes = drawer;
    game.colors = new Color[] { new Color(1, 0.5f, 0), new Color(0, 0.6f, 1) };
    game.scorePositioner = new GameObject("score positioner");
    game.scoreNotifier = new GameObject("score").AddComponent<ScoreNotifier>();
    game.countdownLabel = new GameObject("countdown").AddComponent<UILabel>();
    game.metronome = new GameObject("metronome").AddComponent<MetronomePlayer>();
    // The tick clip lives on a NotesPlayer on the same object as the MetronomePlayer.
    game.metronome.player = game.metronome.gameObject.AddComponent<NotesPlayer>();
    game.metronome.player.clip = Click();
    // Right comes first, then left; each is an inactive object carrying an AudioSource beside its
    // LiveSoundPlayer.
    game.liveSoundPlayer = new LiveSoundPlayer[] { LivePlayer("live right"), LivePlayer("live left") };
    RythmInputController controller = new GameObject("controller").AddComponent<RythmInputController>();
    controller.rightButton = new GameObject("right button");
    controller.leftButton = new GameObject("left button");
    game.controllerPrefab = controller;
    return game;
  }

  private static LiveSoundPlayer LivePlayer(string name) {
    LiveSoundPlayer player = new GameObject(name).AddComponent<LiveSoundPlayer>();
    player.gameObject.AddComponent<AudioSource>();
    player.gameObject.SetActive(false);
    return player;
  }

  // A placeholder click: 10 ms fading out.
  private static AudioClip Click() {
    AudioClip click = AudioClip.Create("click", 441, 1, 44100, false);
    float[] data = new float[441];
    for (int i = 0; i < data.Length; i++) {
      // Falls linearly from 1 at sample 0 to 1/441, about 0.0023, at sample 440, so the last
      // sample is not quite silent.
      data[i] = 1f - i / 441f;
    }
    click.SetData(data, 0);
    return click;
  }
}
