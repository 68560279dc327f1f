# Sample device folders for the device stand-in (stubs/zkemkeeper), standing in for the attendance logs
# of the answering devices of SCHOOL2627-bio.sql: students on 127.0.0.1 ports 4370 and 4372, staff on
# 4371 and 4373 (4374 and 4375 get no folder, so they do not answer). Each log gets one punch of
# yesterday, which the reads skip, and today's punches of a school day up to the current time
# (student 102 does not come: the absent SMS goes to that guardian).
# Source it from the repository root; it writes below $BIO_DEVICE_ROOT (default: Devices).
_device() {
    local log="${BIO_DEVICE_ROOT:-$PWD/Devices}/127.0.0.1_$1/attlog.txt"
    mkdir -p "$(dirname "$log")"
    printf '%s\t%s 09:00:00\t1\t0\n' "$2" "$(date -d yesterday +%F)" > "$log"
    shift
    while [ $# -ge 2 ]; do
        [[ "$2" < "$(date +%T)" ]] && printf '%s\t%s %s\t1\t0\n' "$1" "$(date +%F)" "$2" >> "$log"
        shift 2
    done
}
_device 4370 101 08:55:10 103 09:41:00 101 12:26:30
_device 4372 104 08:58:00 105 09:20:15 104 12:40:00
_device 4371 1 08:40:00 2 09:20:00 1 16:05:00
_device 4373 3 08:50:00 4 09:28:00 3 13:10:00
unset -f _device
