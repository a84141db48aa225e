#!/usr/bin/env bash
# Stand-in network to capture on: two network namespaces of the project's own, nids-a and nids-b,
# joined by a veth pair whose ends compute real TCP checksums (libnids drops offloaded ones), and an
# echo peer on port 7 in nids-b. Nothing outside the two namespaces is touched.
# Usage, as root: bash stubs/netns.sh up|down
set -e
case "$1" in
up)
    ip netns add nids-a
    ip netns add nids-b
    ip link add nids-a0 netns nids-a type veth peer name nids-b0 netns nids-b
    ip -n nids-a addr add 198.51.100.1/24 dev nids-a0
    ip -n nids-b addr add 198.51.100.2/24 dev nids-b0
    for end in a b; do
        ip -n nids-$end link set lo up
        ip -n nids-$end link set nids-${end}0 up
        ip netns exec nids-$end ethtool -K nids-${end}0 tx off >/dev/null
    done
    ip netns exec nids-b socat TCP-LISTEN:7,fork,reuseaddr EXEC:cat </dev/null >/dev/null 2>&1 &
    ;;
down)
    kill $(ip netns pids nids-b) 2>/dev/null || true
    ip netns del nids-a
    ip netns del nids-b
    ;;
*)
    echo "usage: $0 up|down" >&2
    exit 2
    ;;
esac
