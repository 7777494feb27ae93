#!/bin/sh
:; # Stand-in client script of autorg_talvitec (see Program.cs): hands its arguments to autorg_talvitec.exe beside it.
:; exec mono "$(dirname "$0")/autorg_talvitec.exe" "$@"
@"%~dp0autorg_talvitec.exe" %*
