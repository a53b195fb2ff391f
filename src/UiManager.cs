/*
 * Singleton for the game's UI: the first instance registers itself in Awake and any later one
 * destroys its object. It shows the player's hearts, a boss health slider, a pause panel and a
 * game-over panel. It hides or shows the jump, attack and fx controls to match. Pausing sets
 * Time.timeScale to 0 and resuming sets it back to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UiManager : MonoBehaviour
{
   public static UiManager instance;
   public GameObject healthbar;
   public GameObject panel;
   public Slider booshealthbar;
   public GameObject gameover;
   public GameObject jump;
   public GameObject attack;
   public GameObject fxObject;
   public  bool isUiActive = true;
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

   public void UpdateHealth(float currentHealth)
   {
      // Only the exact values 3, 2, 1 and 0 change the hearts, and any other value such as 2.5
      // leaves them unchanged. Child n of healthbar stands for heart n+1.
      switch (currentHealth)
      {
         case 3:
            healthbar.transform.GetChild(0).gameObject.SetActive(true);
            healthbar.transform.GetChild(1).gameObject.SetActive(true);
            healthbar.transform.GetChild(2).gameObject.SetActive(true);
            break;
         case 2:
            healthbar.transform.GetChild(0).gameObject.SetActive(true);
            healthbar.transform.GetChild(1).gameObject.SetActive(true);
            healthbar.transform.GetChild(2).gameObject.SetActive(false);
            break;
         case 1:
            healthbar.transform.GetChild(0).gameObject.SetActive(true);
            healthbar.transform.GetChild(1).gameObject.SetActive(false);
            healthbar.transform.GetChild(2).gameObject.SetActive(false);
            break;
         case 0:
            healthbar.transform.GetChild(0).gameObject.SetActive(false);
            healthbar.transform.GetChild(1).gameObject.SetActive(false);
            healthbar.transform.GetChild(2).gameObject.SetActive(false);
            break;
      }
    }

   public void zanting()
   {
       panel.SetActive(true);
       isUiActive = false;
       SetControlsActive(isUiActive);
       jump.SetActive(false);
       attack.SetActive(false);
       fxObject.SetActive(false);
       // A time scale of zero stops Time.time and physics until huifu restores 1.
       Time.timeScale = 0;
   }

   public void huifu()
   {
      
       panel.SetActive(false);
       jump.SetActive(true);
       attack.SetActive(true);
       fxObject.SetActive(true);
       isUiActive = true;
       Time.timeScale = 1;
   }
   public void SetBossHealth(float health)
   {
      // The slider's maximum is the boss's starting health, so UpdateBossHealth values fill it in
      // proportion.
      booshealthbar.maxValue = health;

   }

   public void UpdateBossHealth(float health)
   {
      
      booshealthbar.value = health;

   }

 

   public void GameOverUI(bool playerdeath)
   {
      // True shows the game-over panel and hides the controls, and false does the reverse.
      gameover.SetActive(playerdeath);
      jump.SetActive(!playerdeath);
      attack.SetActive(!playerdeath);
      fxObject.SetActive(!playerdeath);

   }

   private void SetControlsActive(bool active)
   {
      jump.SetActive(active);
     attack.SetActive(active);
      fxObject.SetActive(active);
      
   }
   
}
