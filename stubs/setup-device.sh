#!/usr/bin/env bash
# Part of the console runtime stand-in: lays out the device folders the app opens by absolute
# path (see HOST.md). /Application is a link to the app content (src/Application, holding
# assets/), /Documents a writable folder. Needs root.
set -e
repo=$(cd "$(dirname "$0")/.." && pwd)
ln -sfn "$repo/src/Application" /Application
mkdir -p /Documents
