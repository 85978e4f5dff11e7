#!/bin/sh
# Stand-in for the game, a host program that is not rebuilt here: it only prints what the
# launcher's Play gave it (--server NAME --user NAME --memory MB).
echo "CydaVan game stand-in started with: $*"
