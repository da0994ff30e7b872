using UnityEngine;

public class LiveSoundPlayer : MonoBehaviour {
  private AudioSource source;
  public float minimun = 0.0f;
  // Use this for initialization
  void Start () {
    source = GetComponent<AudioSource> ();
    // Volume rests at minimun and Play jumps it to full.
    source.volume = minimun;
    source.velocityUpdateMode = AudioVelocityUpdateMode.Fixed;
  }

  public void Play() {
    source.volume = 1.0f;
  }
  
  // Update is called once per frame
  void Update () {
    // Decays toward zero at a rate of 15 per second, never falling below minimun.
    source.volume = Mathf.Max(Mathf.Lerp(source.volume, 0.0f, 15.0f * Time.deltaTime), minimun);
  }
}
