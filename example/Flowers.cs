/*
 * Lays out the flower-planting scene in three columns. Each column gets a hole with fossa and
 * bunch images, a seed bag and a flower. Each one is appended to the game's matching list, so
 * index i in seedPoint, seedBag and flowers all refer to the same column. A paddle and a watering
 * can are added after the loop. The can has a water particle system and a spout parented under it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Flowers()
    {
        var game = Game<GameFlower>(11, () => GameFlower.Instance.HideHelper());
        game.hand = Add<Hand>("Hint", 17, 5);
        game.hand.gameObject.AddComponent<Animator>();
        game.seedPoint = new List<SeedsPoint>();
        game.seedBag = new List<SeedBag>();
        game.flowers = new List<Flower>();
        for (int i = 0; i < 3; i++)
        {
            // Holes and flowers stand at x = 5, 10 and 15. The bags instead sit at x = 2 + i,
            // bunched at the left.
            float x = 5 + 5 * i;
            var hole = Add<SeedsPoint>("Hole" + i, x, 3);
            hole.fossaGO = Img("Fossa" + i, x, 3, hole.gameObject).GetComponent<Image>();
            hole.bunchGO = Img("Bunch" + i, x + 0.5f, 3, hole.gameObject).GetComponent<Image>();
            // Each hole gets seven fossa and seven bunch sprites, the same count as its seven dig
            // values.
            hole.fossa = Sprites("fossa", 7).ToList();
            hole.bunch = Sprites("bunch", 7).ToList();
            hole.dig = new List<float> { 0.3f, 0.6f, 0.9f, 0.3f, 0.6f, 0.9f, 1.2f };
            game.seedPoint.Add(hole);
            var bag = Img("Bag" + i, 2 + i, 6).AddComponent<SeedBag>();
            bag.gameObject.AddComponent<Animation>();
            Voice(bag.gameObject);
            bag.Sounds = Clips("seeds", 1);
            bag.speed = 20f;
            bag.seedDistance = 1f;
            game.seedBag.Add(bag);
            var flower = Img("Flower" + i, x, 4).AddComponent<Flower>();
            flower.gameObject.AddComponent<Animation>();
            flower.upScaler = 1f;
            game.flowers.Add(flower);
        }
        game.paddle = Img("Paddle", 18, 6).AddComponent<Paddle>();
        game.paddle.gameObject.AddComponent<Animation>();
        game.paddle.speed = 20f;
        game.paddle.seedDistance = 1f;
        game.sprinkle = Img("Can", 2, 8).AddComponent<Sprinkle>();
        game.sprinkle.gameObject.AddComponent<Animation>();
        Voice(game.sprinkle.gameObject);
        game.sprinkle.Sounds = Clips("water", 2);
        game.sprinkle.water = Add<ParticleSystem>("Water", 2, 7.5f, game.sprinkle.gameObject);
        game.sprinkle.sprinkle = Img("Spout", 2.5f, 8, game.sprinkle.gameObject).transform;
        game.sprinkle.flowerDistance = 1f;
        game.sprinkle.speed = 20f;
    }
}
