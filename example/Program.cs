using System;
using Mosaic.Persist.Runtime;
using Mosaic.Persist.Runtime.Handlers;

// Persist: önceki çalıştırmanın kaydettiği değerleri oku, yenilerini kaydet
var launches = Persist.GetValue("launches", 0) + 1;
Console.WriteLine($"Persist: launch {launches}, last player: {Persist.GetValue<Player>("player")?.Name ?? "none"}");
Persist.SetValue("launches", launches);
Persist.SetValue("player", new Player { Name = "Ada", Level = launches });
Persist.Save();

// BinaryDataHandler: save.dat dosyasına yaz, ikinci bir handler ile geri oku
var store = new BinaryDataHandler("save");
store.SetValue("score", store.GetValue("score", 0) + 10);
store.SetValue("player", new Player { Name = "Ada", Level = launches });
var reread = new BinaryDataHandler("save");
var player = reread.GetValue<Player>("player");
Console.WriteLine($"Binary: score {reread.GetValue("score", 0)}, player {player.Name} level {player.Level}");

class Player
{
    public string Name;
    public int Level;
}
