using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Singleton. Keeps the level's enemies, exit door and player, and carries the player's Health
    /// to the next level.
    /// </summary>
    public static GameManager instance;
    public bool gameover;
    private PlayerController player;
    private chukou door;
    public List<EnemyController> enemies = new List<EnemyController>();

    public void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        else
        {
            Destroy(gameObject);
        }
    }

    public void IsEnemy(EnemyController enemy)
    {
        enemies.Add(enemy);
    }

    /// <summary>
    /// Called on every frame an enemy is dead. The exit door opens once no enemy is left.
    /// </summary>
    public void EnemyDead(EnemyController enemy)
    {
        enemies.Remove(enemy);
        if (enemies.Count == 0)
        {
            door.Opendoor();
        }
    }

    public void Isdoor(chukou door)
    {
        this.door = door;
    }

    public void Isplayer(PlayerController player)
    {
        this.player = player;
        if (player.Death)
        {
            gameover = true;
            UiManager.instance.GameOverUI(true);
        }
    }

    public void cunchu()
    {
        PlayerPrefs.SetFloat("Health", player.Health);
    }

    public float loadHealth()
    {
        return PlayerPrefs.GetFloat("Health", 3);
    }

    public void NextLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
