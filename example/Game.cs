// The coin prefab and the scenes where the game is played: "Cruce" and "Tutorial".
using UnityEngine;

public static partial class Scenes {

  public static void Cruce() {
  }

  public static void Tutorial() {
  }
}
