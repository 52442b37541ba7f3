using UnityEngine;

public static class BaseData {

    public static readonly float map_tile_size_x = 72f;
    public static readonly float map_tile_size_y = 76f;

    // board: 9 x 8 tiles, centred on odd (9) or even (8) used columns
    public static readonly Vector3 map_odd_position = new Vector3(-4f * map_tile_size_x, -40f, 0f);
    public static readonly Vector3 map_even_position = new Vector3(-3.5f * map_tile_size_x, -40f, 0f);

    public static readonly Vector3 wait_odd_position = new Vector3(-4f * map_tile_size_x, -560f, 0f);
    public static readonly Vector3 wait_even_position = new Vector3(-3.5f * map_tile_size_x, -560f, 0f);
}
