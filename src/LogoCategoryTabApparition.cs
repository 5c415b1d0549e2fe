/*
 * Empty component that can be added through the menu; it has no fields or behaviour.
 */
using UnityEngine ;


[AddComponentMenu("PrivozaSmallBuildings/StartingMode/LogoCategoryTabApparition")]
public class LogoCategoryTabApparition : MonoBehaviour
{
    
}
