using MelvoLor.Process;
using Michsky.MUIP;
using Unity.VisualScripting;
using UnityEngine;
