/*
 * Test panel that flips a texture between white and black every two seconds, starting one second
 * after its first init.
 */
using UnityEngine;

public class TestUpdate : Panel {
    public UITexture tex;

    protected override void _FirstInit()
    {
        base.CancelInvoke();
        base.InvokeRepeating("UpdateTextureColor", 1, 2);
    }

    public void UpdateTextureColor() {
        tex.color = (tex.color == Color.white) ? Color.black : Color.white;
    }
	
}
