// The ranking border position kind is the one OtokoZukanScene declares; the other ranking screens name it without the scene prefix.
global using BorderPositionType = OtokoZukanScene.BorderPositionType;
