/*
 * Subclass that adds nothing, so it inherits Start and shares every static setting with the base
 * class.
 */
using UnityEngine;

public class MUI_TextButtonTemplateSliced : MUI_TextButtonTemplate 
{
}
