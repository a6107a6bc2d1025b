using UnityEngine;
using UnityEngine.UI;

// Classe que controla as interações do botão do sapo

public class Frog : MonoBehaviour
{
    /// <summary>
    /// The frog button can only be used while the frog image shows this sprite.
    /// </summary>
    [SerializeField] private Sprite finalFrogSprite; // Sprite final do incenso (momento crucial da cena); deve ser referenciado para todas as interações do usuário
    [SerializeField] private Image frogImage; // Imagem do sapo (para comparar os sprites nos quais deve-se esconder ele)
    [SerializeField] private Animator animator; // Animator do sapo
    [SerializeField] private Button button; // Botão do Sapo (Botão controla a instância desse script, que, por sua vez, controla o animator)
    
    private bool outsideControllerInteraction = false; // Os dois scripts de controle dos sprites são atualizados em tempos diferentes
    
    public void SetInteractable(bool value) // Função para ser ativada pelos eventos de click do mouse
    {
        // Kept so Update can combine it every frame with the sprite check, since the sprite
        // changes on its own timing.
        outsideControllerInteraction = value;
        
        if(!value)
            animator.SetTrigger("Normal");
    }
    
    void Update()
    {
        // Both conditions are checked again each frame, so a sprite change enables or disables the
        // button with no extra call.
        button.interactable = outsideControllerInteraction && frogImage.sprite == finalFrogSprite;       
    }

    public void PlayAudio() // Função de ativação dos áudios por animações de Hover
    { 
        FMODUnity.RuntimeManager.PlayOneShot("event:/SFX/SFX Cenario/cenario_incenso");
        // Runs on every hover; achievement 2 is requested again each time.
        SteamAchievements.UnlockSteamAchievement(2); // Chama conquista da Steam
    }
}
