#!/bin/sh
# The help viewer for the tests: Mono starts the program named in MONO_HELP_VIEWER with the help
# file's path, and this one writes that path to the file named in HELP_VIEWER_OUT.
printf '%s' "$1" > "$HELP_VIEWER_OUT"
