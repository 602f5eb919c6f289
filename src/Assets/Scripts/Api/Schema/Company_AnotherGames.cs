using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// SKELETON: compile-only placeholder, to be written for real.
public class Company_AnotherGames : ErrorManager { public bool ErrorCheck()=>false; public type Type; public class type { public function Function; public class function { public List<GameList> gameList; public class GameList { public string icon, google, banner; } } } }
