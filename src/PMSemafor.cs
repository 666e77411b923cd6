using UnityEngine;

public class PMSemafor {
  int semafor;
  string name = string.Empty;
  /// <summary>
  /// Constructor of semafor with default name
  /// </summary>
  public PMSemafor() : this("default") { }
  /// <summary>
  /// Constructor of semafor with name
  /// </summary>
  /// <param name="name">
  /// Name of semafor.
  /// </param>
  public PMSemafor(string name) {
    semafor = 0;
    this.name = name;
  }

  /// <summary>
  /// Property to check name of semafor - not editable
  /// </summary>
  public string Name {
    get { return name; }
  }

  /// <summary>
  /// Property to check if semafor is blocked
  /// </summary>
  public bool IsBlocked {
    get { return semafor > 0 ? true : false; }
  }

  public void Block() {
    semafor++;
  }

  public void Unblock() {
    if (semafor > 0) {
      semafor--;
    }
  }
}
