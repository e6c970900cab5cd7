/*
 * Treats each line of standard input as one command: "down KEY" or "up KEY" queues a key event,
 * "wait SECONDS" runs that many 0.02 s frames, and any other line runs a single frame. After each
 * command it prints the gun's UI state, the bullet and enemy counts and the nearest enemy's z.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

// Does the engine's part: builds the scene that the editor would hold and plays it on typed lines.
public class Game
{
    static void Main()
    {
        var player = new GameObject();
        var gun = player.AddComponent<PlayerShoot>();
        gun.bulletPrefab = new GameObject();
        gun.bulletPrefab.AddComponent<Rigidbody>();
        gun.bulletSpawn = player.transform;
        gun.bulletSpeed = 20;
        gun.ammoText = new GameObject().AddComponent<TextMeshProUGUI>();
        gun.reloadText = new GameObject();
        gun.reloadText.SetActive(false);
        gun.reloadSliderToggle = new GameObject();
        gun.reloadSliderToggle.SetActive(false);
        gun.reloadSlider = gun.reloadSliderToggle.AddComponent<Slider>();
        // The two enemy objects are never added to Engine.scene, so Frame runs none of their
        // scripts; only copies placed in the scene, as Instantiate does, ever act.
        var spawner = new GameObject().AddComponent<SpawnManager>();
        spawner.player = player.transform;
        spawner.enemy = new[] { new GameObject(), new GameObject() };
        foreach (var enemy in spawner.enemy)
        {
            enemy.AddComponent<EnemyMovement>().speed = 0.5f;
        }
        Engine.scene.Add(player);
        Engine.scene.Add(spawner.gameObject);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ');
            var wait = 0f;
            switch (words[0])
            {
                case "down": Input.down.Add(Enum.Parse<KeyCode>(words[1])); break;
                case "up": Input.up.Add(Enum.Parse<KeyCode>(words[1])); break;
                case "wait": wait = float.Parse(words[1]); break;
            }
            // Runs at least one frame, so a key event reaches exactly one frame before Frame
            // clears the input sets; "wait 0.1" runs five frames, and the 0.001 margin keeps
            // rounding error from adding a sixth.
            do
            {
                Engine.Frame(0.02f);
            }
            while ((wait -= 0.02f) > 0.001f);
            // Only scene objects are counted, so the bullet prefab itself is left out; with no
            // enemies MinBy gives null and z prints empty.
            var bullets = Engine.scene.Count(o => o.GetComponent<Rigidbody>() != null);
            var enemies = Engine.scene.Where(o => o.GetComponent<EnemyMovement>() != null).ToList();
            var nearest = enemies.MinBy(o => Vector3.Distance(o.transform.position, player.transform.position));
            Console.WriteLine($"{Time.time:0.00}s {gun.ammoText.text} reload={gun.reloadText.activeSelf} slider={gun.reloadSlider.value:0.00} bullets={bullets} enemies={enemies.Count} z={nearest?.transform.position.Z:0.0}");
        }
    }
}
