/*
 * A button whose click starts a Facebook app request through FacebookManager, with Callback as the
 * result handler.
 */
using UnityEngine;
using System.Collections.Generic;
using Cross;

public class FacebookAppRequestButtonCustom : FacebookAppRequestButton
{
    static List<System.Action<FBResult>> callbackList;

    public bool description;
    public MessageWindow descriptionWindow;

    void OnClick()
    {
        FacebookManager.AppRequest(Callback);
    }
}
