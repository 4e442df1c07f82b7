/*
 * Holds a fixed table of the project's Unity layers, pairing each layer name with its layer
 * number, and exposes each entry through a static property plus the whole list through All. Every
 * property reads a fixed position in one shared read-only list, so property positions and list
 * order must stay in step.
 */
#pragma warning disable 109
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TypeSafe;

public sealed class SRLayers{
    private const string _tsInternal = "1.2.1-Unity4";

    /// <summary>
    /// The private constructor keeps the class from being instantiated, so everything is reached
    /// through static members.
    /// </summary>
    private SRLayers(){}

    /// <summary>
    /// Entries are in ascending layer number, but the numbers skip 3, 6 and 7, so list position and
    /// layer number diverge from Water onward. The wrapper rejects adds and element writes, so
    /// callers of All cannot alter it.
    /// </summary>
    private static IList<Layer> __all = new System.Collections.ObjectModel.ReadOnlyCollection<Layer>(new Layer[]{
      new Layer("Default", 0)
    , new Layer("TransparentFX", 1)
    , new Layer("Ignore Raycast", 2)
    , new Layer("Water", 4)
    , new Layer("UI", 5)
    , new Layer("Vehicle", 8)
    , new Layer("Wheel", 9)
    , new Layer("Ground", 10)
    , new Layer("DontWithDefault", 11)
    , new Layer("GlobalProjectorLayer", 12)
    , new Layer("DontWithVehicle", 13)
    , new Layer("Trigger", 14)
    , new Layer("Build", 15)
    , new Layer("Goods", 16)
    , new Layer("SmallItem", 17)
    , new Layer("Tree", 18)
    , new Layer("CarCreatTrigger", 19)
    , new Layer("TallBuilding", 20)
    , new Layer("CarTriggerPoint", 21)
    , new Layer("Terrain", 22)
    , new Layer("Oil", 23)
    , new Layer("NpcCar", 24)
    , new Layer("Garage", 25)
    , new Layer("CheckPoint", 26)
    , new Layer("NpcShip", 27)
    , new Layer("GarageGround", 28)
    , new Layer("Item", 29)
    });

    public static Layer Default { get { return __all[0]; } }

    public static Layer TransparentFX { get { return __all[1]; } }

    public static Layer Ignore_Raycast { get { return __all[2]; } }

    /// <summary>
    /// Position 3 holds layer number 4, because layer 3 is absent from the table.
    /// </summary>
    public static Layer Water { get { return __all[3]; } }

    public static Layer UI { get { return __all[4]; } }

    /// <summary>
    /// Position 5 holds layer number 8, since layers 6 and 7 are absent.
    /// </summary>
    public static Layer Vehicle { get { return __all[5]; } }

    public static Layer Wheel { get { return __all[6]; } }

    public static Layer Ground { get { return __all[7]; } }

    public static Layer DontWithDefault { get { return __all[8]; } }

    public static Layer GlobalProjectorLayer { get { return __all[9]; } }

    public static Layer DontWithVehicle { get { return __all[10]; } }

    public static Layer Trigger { get { return __all[11]; } }

    public static Layer Build { get { return __all[12]; } }

    public static Layer Goods { get { return __all[13]; } }

    public static Layer SmallItem { get { return __all[14]; } }

    public static Layer Tree { get { return __all[15]; } }

    public static Layer CarCreatTrigger { get { return __all[16]; } }

    public static Layer TallBuilding { get { return __all[17]; } }

    public static Layer CarTriggerPoint { get { return __all[18]; } }

    public static Layer Terrain { get { return __all[19]; } }

    public static Layer Oil { get { return __all[20]; } }

    public static Layer NpcCar { get { return __all[21]; } }

    public static Layer Garage { get { return __all[22]; } }

    public static Layer CheckPoint { get { return __all[23]; } }

    public static Layer NpcShip { get { return __all[24]; } }

    public static Layer GarageGround { get { return __all[25]; } }

    public static Layer Item { get { return __all[26]; } }

    /// <summary>
    /// Returns the same shared list the properties read, in table order, with 27 entries.
    /// </summary>
    public static IList<Layer> All { get { return __all;} }
}
