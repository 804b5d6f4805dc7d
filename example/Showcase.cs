// The scenes that the menu's buttons open: "CoinGift", "Lottery" and "Selection".
using UnityEngine;

public static partial class Scenes {

  public static void CoinGift() {
  }

  public static void Lottery() {
  }

  public static void Selection() {
  }
}
